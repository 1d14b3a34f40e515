/*
 * Base for throwable or rollable pickups. Awake caches the GameAudio, and Start finds the player,
 * runs the subclass initValues hook and attaches an optional particle emitter. Every collision may
 * play a damage sound before the subclass CallChildCollision hook runs. WindArea calls
 * SetWindSettings as the object enters and leaves wind, and Destructable reads
 * AffectableObjectArray to decide whether this pickup can break it. Objects registered through
 * AddSpawnValues are handed back to a spawner pool rather than simply destroyed.
 */
using System;
using UnityEngine;

public class Collectable : MonoBehaviour {

    #region - - - - - - Variables - - - - - -
    protected Type[] affectableEnemyArray;
    protected Type[] affectableObjectArray;
    protected GameAudio myGameAudio;
    /// <summary>
    /// When false, collisions never play the DoDamage sound; Hatch turns it off.
    /// </summary>
    protected bool CanDoDamage = true;
    private GameObject thisGameObject;
    protected ObjectSpawnerTriggerTarget mySpawner;
    protected int mySpawnerPoolIndex;
    /// <summary>
    /// Minimum impact force magnitude that plays the damage sound; it stays 0 unless a subclass
    /// raises it, so any impact qualifies.
    /// </summary>
    protected int minSum;
    protected float interactRange;
    internal Player myPlayer;
    private ConstantForce myConstantForce;
    /// <summary>
    /// Set while inside a wind area so RollerCollectable can unregister from it on destruction.
    /// </summary>
    protected WindArea currentWindArea;
    public GameObject InRangeEmitter;
    private GameObject instantiatedEmitter;
    protected Type myType;
    #endregion

    #region - - - - - - Built-In Methods - - - - - -
    //"Use this for initialization
    private void Awake()
    {
        myGameAudio = (GameAudio)gameObject.GetComponent(typeof(GameAudio));
    }
    
    private void Start()
    {
        // initValues runs after myPlayer is assigned, so subclasses such as Hatch may use the
        // player there.
        myType = this.GetType();
        thisGameObject = this.gameObject;
        myPlayer = (Player)FindObjectOfType(typeof(Player));
        initValues();
        spawnAndAttachparticles();
    }
    #endregion

    #region - - - - - - Init Methods - - - - - -

    void spawnAndAttachparticles()
    {
        
        if (InRangeEmitter != null)
        {
            
            Vector3 pos = transform.position;
            // The emitter is placed one unit further along z than the object and parented to it,
            // so it follows the pickup.
            pos.z += 1;
            instantiatedEmitter = (GameObject)Instantiate(InRangeEmitter, pos, Quaternion.identity);
            instantiatedEmitter.transform.parent = transform;
        }
    }

    protected virtual void initValues()
    {
    }
    #endregion

    #region - - - - - - Setters & Getters - - - - - -

    public Type[] AffectableEnemyArray
    {
        get { return affectableEnemyArray; }
    }

    public Type[] AffectableObjectArray
    {
        get { return affectableObjectArray; }
    }


    /// <summary>
    /// Entering wind adds a ConstantForce for WindArea to drive and multiplies mass by 5; leaving
    /// destroys the stored ConstantForce and divides by 5. Calls must pair to restore the mass,
    /// e.g. 2 becomes 10 and then 2 again.
    /// </summary>
    internal void SetWindSettings(bool isInWindArea, WindArea enterWindArea)
    {
        if (isInWindArea)
        {
            currentWindArea = enterWindArea;
            if (constantForce == null)
            {
                myConstantForce = (ConstantForce)thisGameObject.AddComponent(typeof(ConstantForce));
            }
            rigidbody.mass *= 5;
        }
        else
        {
            currentWindArea = null;
            Destroy(myConstantForce);
            rigidbody.mass /= 5;
        }
    }


    #endregion

    #region - - - - - - Child Innherited Methods - - - - - -

    /// <summary>
    /// A non-pooled object stops its emitter's emission before DestroyMe; a pooled one goes
    /// straight to DestroyMe.
    /// </summary>
    internal void CallDestroy()
    {
        if (mySpawner != null)
        {
            DestroyMe();
        }
        else
        {
            if (instantiatedEmitter != null)
            {
                ParticleEmitter particleToEdit = instantiatedEmitter.GetComponent<ParticleEmitter>();
                particleToEdit.emit = false;
            }

            DestroyMe();
        }
    }

    /// <summary>
    /// The base removes the whole object; RollerCollectable overrides this to recycle or fade out
    /// instead.
    /// </summary>
    protected virtual void DestroyMe()
    {
        Destroy(thisGameObject);
    }

    /// <summary>
    /// Records the owning spawner and this object's slot so destruction can return it to the pool.
    /// </summary>
    internal void AddSpawnValues(ObjectSpawnerTriggerTarget objectSpawnerTriggerTarget, int indexNum)
    {
        mySpawner = objectSpawnerTriggerTarget;
        mySpawnerPoolIndex = indexNum;
    }
    #endregion

    #region - - - - - - Collision Detection - - - - - -

    private void OnCollisionEnter(Collision newCollision)
    {
        // The isPlaying check keeps a new damage sound from starting over one still playing.
        if (newCollision.impactForceSum.magnitude >= minSum && CanDoDamage && !myGameAudio.audio.isPlaying)
        {
            myGameAudio.PlayAudio(GameAudio.soundTypeEnum.DoDamage, false, false, transform.position, false);
        }

        // The subclass hook runs on every collision, whether or not the sound played.
        CallChildCollision(newCollision);
    }

    protected virtual void CallChildCollision(Collision newCollision) { }

    #endregion

}
