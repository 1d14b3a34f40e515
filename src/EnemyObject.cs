/*
 * Base for hazards that knock the player back. Awake caches the object and transform, then runs
 * the subclass initValues, so that hook runs before Start and before myPlayer is known. Start gets
 * the player from SpawnController, creating the controller if none exists yet. Any collision with
 * the player, or with an object whose name contains AudioCollider, goes through pushPlayer and
 * hits the player. A child trigger relays range events into the ChildTrigger hooks, and DestroyMe
 * either recycles the enemy through its spawner or destroys it.
 */
using System;
using UnityEngine;

public class EnemyObject : MonoBehaviour {

    #region - - - - - - Variables - - - - - -
    /// <summary>
    /// Size of the knockback passed to Player.TakeHit; Projectile reuses it for its own hits.
    /// </summary>
    protected float affectForce = 6000;
    public bool shouldTriggerOnDestroy;
    protected Player myPlayer;
    protected SpawnController mySpawnController;
    protected GameObject thisGameObject;
    protected Transform thisTransform;
    private ObjectSpawnerTriggerTarget mySpawner;
    private int mySpawnerPoolIndex;
    #endregion

    #region - - - - - - Init Methods - - - - - -
    public void Awake()
    {
        thisGameObject = this.gameObject;
        thisTransform = this.transform;
        initValues();
    }

    protected virtual void Start()
    {
        //Get the player using the Spawn Manager to find him
        if (SpawnController.ThisSpawnController == null)
        {
            SpawnController.CreateSpawnController();
        }
        mySpawnController = SpawnController.ThisSpawnController;
        myPlayer = mySpawnController.PlayerObject;
    }

    protected virtual void initValues() { }
    #endregion

    #region - - - - - - Collision Detection - - - - - -
    private void OnCollisionEnter(Collision collision)
    {
        UnityEngine.Debug.Log("I am " + gameObject.name + " and i collided with " + collision.collider.gameObject.name);
        pushPlayer(collision.collider.gameObject, collision);
    }
    #endregion

    #region - - - - - - Push Player - - - - - -

    protected virtual void pushPlayer(GameObject colliderObject, Collision collision)
    {
        // Colliders named with AudioCollider count as the player, so hits on them push the player
        // too.
        if (colliderObject == myPlayer.gameObject || colliderObject.name.Contains("AudioCollider"))
        {
            // Knockback runs opposite to the first contact's normal, scaled by affectForce.
            Vector3 direction = -collision.contacts[0].normal;
            myPlayer.TakeHit(direction * affectForce);
        }
        
    }


    #endregion

    #region - - - - - - Destroy - - - - - -
    internal virtual void DestroyMe()
    {
        // Requires a Trigger component on the same object when shouldTriggerOnDestroy is set.
        if (shouldTriggerOnDestroy)
        {
            Trigger isTrigger = (Trigger)thisGameObject.GetComponent(typeof(Trigger));
            isTrigger.TriggerMe();
        }

        // A pooled enemy is returned to its spawner slot instead of being destroyed.
        if (mySpawner != null)
        {
            mySpawner.ResetSpawnedObject(mySpawnerPoolIndex);
        }
        else
        {
            Destroy(gameObject);
        }
    }
    #endregion

    #region - - - - - - Child Inheritance Methods - - - - - -
    /// <summary>
    /// Called by EnemyObjectRangeRangeCollision when the player enters the range trigger; the base
    /// does nothing.
    /// </summary>
    internal virtual void ChildTriggerEntered()
    {

    }

    internal virtual void ChildTriggerExited()
    {

    }
    #endregion

    #region - - - - - - Getters & Setters - - - - - -

    /// <summary>
    /// Records the spawner and slot used by DestroyMe to recycle this enemy.
    /// </summary>
    internal void AddSpawnValues(ObjectSpawnerTriggerTarget objectSpawnerTriggerTarget, int indexNum)
    {
        mySpawner = objectSpawnerTriggerTarget;
        mySpawnerPoolIndex = indexNum;
    }
    #endregion

}
