/*
 * A ColorTrigger that, after an optional initial delay, cycles itself on for timerToOff seconds
 * and off for timerToOn seconds with no end. It starts in the phase given by IsOn.
 */
using UnityEngine;
using System.Collections;

public class ColorTriggerTimer : ColorTrigger {
	public float timerToOn;
	public float timerToOff;
	public float initialDelay;
	
	public void Start(){
		base.Start();
		StartCoroutine(WaitToStart());
	}
	
	IEnumerator WaitToStart() {
		if (initialDelay > 0) {
			yield return new WaitForSeconds(initialDelay);
			initialStart();
		} else {
			initialStart();
		}
	}
	
	private void initialStart() {
		if (IsOn) {
			StartCoroutine(turnOn());
		} else {
			StartCoroutine(turnOff());
		}
	}
	
	IEnumerator turnOn() {
		// Activation is skipped when already on. Once a OneShot trigger goes offline, Activate has
		// no effect, though turnOff still deactivates it each cycle.
		if (!this.IsOn) {
			Activate();
		}
        yield return new WaitForSeconds(timerToOff);
			StartCoroutine(turnOff());               
    }    
	
	IEnumerator turnOff() {
		DeActivate();
        yield return new WaitForSeconds(timerToOn);
			StartCoroutine(turnOn());
    }
	
}
