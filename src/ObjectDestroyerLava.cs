using UnityEngine;

public class ObjectDestroyerLava : ObjectDestroyer {

    public GameObject lavaHit;

    protected override void callChild(GameObject colliderObejct)
    {
        Instantiate(lavaHit, colliderObejct.transform.position, Quaternion.identity);
    }
}
