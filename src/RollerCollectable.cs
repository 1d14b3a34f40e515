/*
 * Rolling collectable that breaks IceWalls and blows itself up when it hits another roller or
 * Spikes. Destruction first leaves any wind area it is in, then spawns the explosion. A pooled
 * roller is handed back to its spawner; any other roller is hidden, frozen and turned into a
 * trigger, then removed three seconds later.
 */
using System;
using UnityEngine;

public class RollerCollectable : Collectable
{
    #region - - - - - - Variables - - - - - -

    public GameObject explosion;

    
    private int localInteractRange = 5;
    #endregion

    #region - - - - - - Init Values - - - - - -
    protected override void initValues()
    {
        // Only impacts with force magnitude of 10 or more play the damage sound.
        minSum = 10;
        affectableEnemyArray = new Type[0];
        affectableObjectArray = new Type[1];
        affectableObjectArray[0] = typeof(IceWall);
        interactRange = localInteractRange;
    }
    #endregion

    #region - - - - - - Collision Detection - - - - - -
    protected override void CallChildCollision(Collision newCollision)
    {
        GameObject hitObject = newCollision.collider.gameObject;
        RollerCollectable collectable = (RollerCollectable)hitObject.GetComponent(typeof(RollerCollectable));
        Spikes spike = (Spikes)hitObject.GetComponent(typeof(Spikes));

        // Hitting another roller or Spikes destroys this roller; other contacts do nothing extra.
        if (collectable != null)
        {
            CallDestroy();
        }
        else if (spike != null)
        {
            CallDestroy();
        }
    }
    #endregion

    #region - - - - - - Destroy - - - - - -
    protected override void DestroyMe()
    {
        // Leaves the wind list before SetWindSettings removes the ConstantForce, so
        // WindArea.FixedUpdate stops writing to it.
        if (currentWindArea != null)
        {
            currentWindArea.RemoveFromArray(transform);
            SetWindSettings(false, currentWindArea);
        }
        if (mySpawner != null)
        {
            Instantiate(explosion, transform.position, Quaternion.identity);

            mySpawner.ResetSpawnedObject(mySpawnerPoolIndex);
           
            
        }
        else
        {
            Instantiate(explosion, transform.position, Quaternion.identity);
            // Hiding it, making it kinematic and a trigger lets the explosion play while the
            // roller no longer blocks or moves, until the delayed destroy.
            renderer.enabled = false;
            rigidbody.isKinematic = true;
            gameObject.collider.isTrigger = true;
            Debug.Log("SET TRIGGER TRUE");
            Destroy(gameObject, 3f);
        }
    }
    #endregion
}
