/*
 * Pooled projectile fired by a spawner. It is never destroyed: DeActivate parks it at a hold
 * position and marks it available, and ActivateAndRelocate moves it to a muzzle and launches it
 * again. While launched and not following, FixedUpdate moves it along orientation. OnTriggerEnter
 * decides the outcome of each hit: knock back the player, ignore sound triggers, break
 * Destructables, reflect off Bounce objects, or destroy listed enemy types. Every outcome except
 * ignoring and reflecting plays the projectile's own explosion and recycles it. The spawner is
 * expected to call SetSpawnHoldPos and SetProjectileSpeedAndOrientation.
 */
using System;
using UnityEngine;

public class Projectile : EnemyObject {

    #region - - - - - - Variables - - - - - -
    public ParticleSystem ParticleExplosion;
    private ParticleSystem ParticleTrail;
    private float projectileSpeed;
    private Vector2 orientation;
    private Transform myTransform;
    private bool shouldFollow;
    private bool isAvaliable;
    private Vector3 spawnHoldPos;
    /// <summary>
    /// Exact enemy types this projectile destroys on impact; initValues fills slot 0 with Turret.
    /// </summary>
    private Type[] destructablesList = new Type[2];
    public  enum ProjectileState { Waiting, Launched, Collided }
    private ProjectileState currentState;
    
    #endregion

    #region - - - - - - Init Values - - - - - -
    /// <summary>
    /// Runs from EnemyObject.Awake; the trail is the ParticleSystem on the projectile itself.
    /// </summary>
    protected override void initValues()
    {
        myTransform = gameObject.transform;
        ParticleTrail = this.GetComponent<ParticleSystem>();
        destructablesList[0] = typeof(Turret);
        
    }

    public void Awake()
    {
        base.Awake();
        // Replaces the prefab reference with an instance one unit further along z, so each
        // projectile owns one explosion and replays it on every hit.
        ParticleExplosion = (ParticleSystem)Instantiate(ParticleExplosion, new Vector3(thisTransform.position.x, thisTransform.position.y, thisTransform.position.z + 1), Quaternion.identity);
    }

    #endregion

    #region - - - - - - Movement - - - - - -

    private void FixedUpdate()
    {
        if (currentState == ProjectileState.Launched)
        {
            if (!shouldFollow)
            {
                // Orientation is not normalized here, so its length scales the speed; e.g. speed
                // 10 with orientation (1,0) moves 10 units per second along world x.
                myTransform.Translate(orientation * projectileSpeed * Time.deltaTime, Space.World);
            }
        }
    }

    public void SetProjectileSpeedAndOrientation(float _speed, Vector2 _orientation, Quaternion _rotation)
    {
        projectileSpeed = _speed;
        orientation = _orientation;
        gameObject.transform.rotation = _rotation;
    }

    #endregion

    #region - - - - - - Collision Detection - - - - - -
    
    void OnTriggerEnter(Collider newCollider)
    {
        // The player gets a hit along the flight direction times affectForce rather than along a
        // contact normal.
        if (newCollider.gameObject == myPlayer.gameObject)
        {
            myPlayer.TakeHit(orientation * affectForce);
            DestroyMe(newCollider);
        }
        else if (newCollider.gameObject.GetComponent<SoundTriggerCollider>() != null)
        {
            // "Do Nothing"
        }
        else if (newCollider.gameObject.GetComponent<Destructable>() != null)
        {
            // The Destructable is broken from its own position, so the blast centres on it rather
            // than on the projectile.
            Destructable destructable = newCollider.gameObject.GetComponent<Destructable>();
            destructable.DestroyFromOutside(newCollider.gameObject.transform.position);
            DestroyMe(newCollider);
        }
        else if (newCollider.gameObject.GetComponent<Bounce>() != null)
        {
            // Reflects the flight direction about the collider's up axis and keeps flying without
            // exploding.
            orientation = Vector3.Reflect(orientation, newCollider.transform.up).normalized;
        }
        else
        {
            // The enemy component may sit on the hit object or any of its children.
            EnemyObject hitObject = (EnemyObject)newCollider.gameObject.GetComponentInChildren(typeof(EnemyObject));

            if (hitObject != null)
            {
                foreach (Type destructable in destructablesList)
                {
                    if (destructable == hitObject.GetType())
                    {
                        hitObject.DestroyMe();
                    }
                }
            }
            // Anything else stops the projectile, whether or not an enemy was destroyed.
            DestroyMe(newCollider);
        }
    }


    private void DestroyMe(Collider newCollider)
    {
        doExplosion();
        DestroyMe();
    }
    /// <summary>
    /// Replaces the base destroy and pooling: the projectile parks itself through DeActivate.
    /// </summary>
    internal override void DestroyMe()
    {
        currentState = ProjectileState.Collided;
        DeActivate();
    }
    #endregion

    #region - - - - - - Explosion - - - - - -

    //"Doing the particular explosion that happes on the end of each Projectile
    private void doExplosion()
    {
        // The explosion is moved one unit along the projectile's own z axis and takes its rotation
        // before playing.
        ParticleExplosion.transform.position = transform.position;
        ParticleExplosion.transform.Translate(0, 0, 1);
        ParticleExplosion.transform.rotation = transform.rotation;
        ParticleExplosion.Play();
    }

    #endregion

    #region - - - - - - Push Player - - - - - -
    protected override void pushPlayer(GameObject colliderObject, Collision collision)
    {
        base.pushPlayer(collision.collider.gameObject, collision);
    }
    #endregion

    #region - - - - - - Getters & Setters - - - - - -

    public bool ShouldFollow
    {
        set { shouldFollow = value; }
    }

    /// <summary>
    /// Until SetSpawnHoldPos is called, the hold position is the origin.
    /// </summary>
    internal void DeActivate()
    {
        ParticleTrail.Stop();
        currentState = ProjectileState.Waiting;
        isAvaliable = true;
        transform.position = spawnHoldPos;
    }

    /// <summary>
    /// Lets the spawner pick a parked projectile to reuse.
    /// </summary>
    internal bool IsAvaliable()
    {
        return isAvaliable;
    }

    /// <summary>
    /// Speed and direction come from the last SetProjectileSpeedAndOrientation call.
    /// </summary>
    internal void ActivateAndRelocate(Transform muzzleTransform, Vector2 orientation)
    {
        ParticleTrail.Play();
        currentState = ProjectileState.Launched;
        isAvaliable = false;
        transform.position = muzzleTransform.position;
    }

    internal void SetSpawnHoldPos(Vector3 _spawnHoldPos)
    {
        spawnHoldPos = _spawnHoldPos;
    }

    /// <summary>
    /// Stops physics contacts between this projectile's collider and the given one, such as the
    /// shooter's own collider.
    /// </summary>
    public void AddToCollisionIgnoreList(Collider ignoreCollider)
    {
        Physics.IgnoreCollision(collider, ignoreCollider);
    }
    #endregion
}
