/*
 * On activation, starts the LinearMovement component on this object; deactivation does nothing.
 */
using UnityEngine;

public class LavaTriggerTarget : TriggerTarget {
	
	protected override void initValues() {
		//nothing
	}
	
	protected override void childEventStart() {
		LinearMovement myLinearMovement = (LinearMovement)thisGameObject.GetComponent(typeof(LinearMovement));
		myLinearMovement.StartMovement();
	}
	
}
