/*
 * Switches the parent ColorTrigger on or off, depending on IsOnSwitch, but only when the parent's
 * own particle object enters this collider.
 */
using UnityEngine;

public class ColorTriggerSubTrigger : MonoBehaviour {
	
	public ColorTrigger ParentColorTrigger;
	public bool IsOnSwitch;
	
	void Awake() {
	}
	
	void OnTriggerEnter(Collider _collider) {
		if (_collider.gameObject == ParentColorTrigger.MyParticle) {
			if (IsOnSwitch) {
				ParentColorTrigger.Activate();
			} else {
				ParentColorTrigger.DeActivate();
			}
		}
	}
	
}
