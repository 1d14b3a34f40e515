/*
 * A superclass for objects that trigger TriggerTargets: TriggerMe activates every target and
 * UnTriggerMe deactivates them. OneShot and hasFired are for subclasses that fire only once.
 */
using UnityEngine;

public class Trigger : MonoBehaviour {

	public TriggerTarget[] TriggerTargets;
	public bool OneShot;
	protected bool hasFired;

	internal void TriggerMe() {
		foreach (TriggerTarget target in TriggerTargets) {
			if (target != null) {
				target.Activate();
			}
		}
	}

	internal void UnTriggerMe() {
		foreach (TriggerTarget target in TriggerTargets) {
			if (target != null) {
				target.DeActivate();
			}
		}
	}
}
