/*
 * At Start, turns off physics contact between this object's own collider and each listed collider.
 * The object must have a collider of its own.
 */
using UnityEngine;

public class ColliderIgnorer : MonoBehaviour {

	public Collider[] CollidersToIgnore;
	// Use this for initialization
	void Start () {
		AddMultipleColliderIgnore();
	}
	private void AddMultipleColliderIgnore(){
		foreach(Collider collider in CollidersToIgnore){
			Physics.IgnoreCollision(this.collider, collider);
		}
	}
	


}
