/*
 * Base for breakable scenery. Awake caches the GameAudio and the concrete type, then lets the
 * subclass set destroyAtValue through initValues. A collision breaks the object only if the other
 * object is a Collectable whose AffectableObjectArray lists this exact type and the impact reaches
 * destroyAtValue. Projectiles break it through DestroyFromOutside, which first blasts nearby
 * breakable bodies outward. What breaking actually does is left to DestroyChildCollider.
 */
using System;
using UnityEngine;

public class Destructable : MonoBehaviour {

    #region - - - - - - Variables - - - - - -
    /// <summary>
    /// Impact force magnitude needed to break; stays 0 unless initValues sets it.
    /// </summary>
    protected int destroyAtValue;
    private GameAudio myGameAudio;
    private Type myType;
    #endregion

    #region - - - - - - Init Methods - - - - - -
    private void Awake()
    {
        myGameAudio = (GameAudio)gameObject.GetComponent(typeof(GameAudio));
        myType = this.GetType();
        initValues();
    }
    protected void Start()
    {
    }

    protected virtual void initValues(){
    }
    protected virtual void move(){
    }
    #endregion

    #region - - - - - - Collision Detection - - - - - -
    private void OnCollisionEnter(Collision collision)
    {
        GameObject hitObject = collision.gameObject;
        if (hitObject.GetComponent(typeof(Collectable)) != null)
        {
            Collectable collectable = (Collectable)hitObject.GetComponent(typeof(Collectable));

            foreach (Type T in collectable.AffectableObjectArray)
            {
                // Exact type match: a subclass of a listed type does not count.
                if (T == myType)
                {
                    // E.g. an IceWall with threshold 1 breaks from a Rock hit whose impact force
                    // magnitude is 1 or more.
                    if(collision.impactForceSum.magnitude >= destroyAtValue)
                       {
                            myGameAudio.PlayAudio(GameAudio.soundTypeEnum.TakeDamage, false, false, transform.position, false);
                            DestroyMe();
                        }
                }
            }
        }
    }

    #endregion

    #region - - - - - - Destroy Methods - - - - - -
    internal void DestroyMe()
    {
        DestroyChildCollider();
    }

    /// <summary>
    /// The explosion force is applied before the break so nearby pieces are pushed from the impact
    /// point.
    /// </summary>
    public void DestroyFromOutside(Vector3 pos)
    {
        addExplosionForce(pos);
        DestroyMe();
    }

    /// <summary>
    /// Pushes only bodies within 20 units whose objects are on the Breakable layer, with power 5000
    /// falling off over that radius.
    /// </summary>
    private void addExplosionForce(Vector3 pos)
    {
        float radius = 20f;
        float power = 5000;
        Collider[] hitColliders = Physics.OverlapSphere(pos, radius);
        foreach (Collider newHit in hitColliders)
        {
            if (newHit.rigidbody && newHit.gameObject.layer == LayerMask.NameToLayer(GameEnums.LayerEnum.Breakable.ToString())) 
            {
                newHit.rigidbody.AddExplosionForce(power, pos, radius);
            }
        }
    }

    protected virtual void DestroyChildCollider()
    {
    }
    #endregion
}
