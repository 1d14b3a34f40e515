/*
 * A range collider under a turret. It finds the Turret on its parent at Awake and reports to it
 * whenever a collider carrying a Player component enters or leaves.
 */
using UnityEngine;

public class TurretRangeCollision : MonoBehaviour {
	
	Turret parentTurret;
	
	void Awake() {
		parentTurret = (Turret)gameObject.transform.parent.gameObject.GetComponent(typeof(Turret));
	}
	
	
	void Start () {
	}

    void OnTriggerEnter(Collider newCollider) {
		if (newCollider.GetComponent(typeof(Player)) != null) {
			parentTurret.ChildTriggerEntered();
		}
	}
	
	void OnTriggerExit(Collider newCollider) {
		if (newCollider.GetComponent(typeof(Player)) != null) {
			parentTurret.ChildTriggerExited();
		}
	}
}
