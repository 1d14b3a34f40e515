/*
 * Destroys objects entering this trigger when their name starts with the name of any Affectables
 * entry, and plays the damage sound if a GameAudio component is present. For each match it first
 * calls the overridable callChild hook. It then destroys the object through its EnemyObject
 * component or, failing that, its Collectable component.
 */
using UnityEngine;

public class ObjectDestroyer : MonoBehaviour {

    GameAudio myGameAudio;

    /// <summary>
    /// Only these objects' names are used, as prefixes; the objects themselves are not touched.
    /// </summary>
    public GameObject[] Affectables;

	void Start () 
	{
        myGameAudio = (GameAudio)this.GetComponent(typeof(GameAudio));
    }

    void OnTriggerEnter(Collider colliderObject)
    {
        // There is no break, so if several Affectables names are prefixes of the same hit name,
        // the sound, hook and destroy run once per match. Prefix matching lets names that Unity's
        // Instantiate suffixes with (Clone) still match.
        foreach (GameObject affected in Affectables)
        {
            GameObject hitObject = colliderObject.gameObject;
            if (hitObject.name.StartsWith(affected.name))
            {
                if (myGameAudio != null) myGameAudio.PlayAudio(myGameAudio.DoDmgAudio, false, false, Vector3.zero, false);
                // The hook runs before the destroy calls, so a subclass sees the object before
                // DestroyMe or CallDestroy.
                callChild(hitObject);
                destroyCollidingObject(hitObject);
            }
        }
    }

    /// <summary>
    /// An object with both components is handled only as an enemy; an object with neither is left
    /// in place.
    /// </summary>
    private void destroyCollidingObject(GameObject root)
    {
        EnemyObject enemyObject = (EnemyObject)root.GetComponent(typeof(EnemyObject));
        if (enemyObject != null)
        {
            enemyObject.DestroyMe();
        }
        else
        {
            Collectable collectable = (Collectable)root.GetComponent(typeof(Collectable));
            if (collectable != null) {
                collectable.CallDestroy();
            }
        }
    }

    protected virtual void callChild(GameObject colliderObject) { }

}
