/*
 * Adds a lavaHit effect, spawned unrotated at each destroyed object's position.
 */
using UnityEngine;

public class ObjectDestroyerLava : ObjectDestroyer {

    public GameObject lavaHit;

    protected override void callChild(GameObject colliderObject)
    {
        Instantiate(lavaHit, colliderObject.transform.position, Quaternion.identity);
    }
}
