/*
 * A trigger zone that destroys any entering object whose name starts with one of the Affectables'
 * names, playing a damage sound if a GameAudio is attached. It fires its Trigger once or, with
 * OneShot off, on every match.
 */
using UnityEngine;

public class ObjectDestroyerTrigger : Trigger {
	
	private GameAudio myGameAudio;
	public GameObject[] Affectables;
	
	public void Start () {
		myGameAudio = (GameAudio)GetComponent(typeof(GameAudio));
	}
	
	void OnTriggerEnter(Collider colliderObject) {
        foreach (GameObject affectedObject in Affectables) {
			GameObject hitObject = colliderObject.gameObject;
			// Prefix matching catches pooled copies, such as those from
			// ObjectSpawnerTriggerTarget, which take the spawned asset's name.
			if (hitObject.name.StartsWith(affectedObject.name)) {
				if (myGameAudio != null) {
					myGameAudio.PlayAudio(myGameAudio.DoDmgAudio, false, false, Vector3.zero, false);
				}
				callChild(hitObject);
				destroyCollidingObject(hitObject);
				if (!hasFired || !OneShot) {
					TriggerMe();
					hasFired = true;
				}
			}
		}        
	}
	
	/// <summary>
	/// Enemies are removed through DestroyMe and otherwise collectables through CallDestroy;
	/// objects with neither component are left alone.
	/// </summary>
	private void destroyCollidingObject(GameObject root) {
		 EnemyObject enemyObject = (EnemyObject)root.GetComponent(typeof(EnemyObject));
        if (enemyObject != null) {
            enemyObject.DestroyMe();
        } else {
            Collectable collectable = (Collectable)root.GetComponent(typeof(Collectable));
            if (collectable != null) {
                collectable.CallDestroy();
            }
        }
	}
	
	protected virtual void callChild(GameObject colliderObject) {
	}
}
