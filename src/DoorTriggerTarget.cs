/*
 * Opens the way on activation by destroying this object's collider; deactivation does nothing.
 */
using UnityEngine;

public class DoorTriggerTarget : TriggerTarget {
	
	protected override void initValues() {
		//nothing
	}
	
	protected override void childEventStart() {
		Destroy(thisGameObject.collider);
	}
	
}
