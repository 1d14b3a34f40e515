/*
 * Base for triggerable objects. Awake caches the GameObject and then runs initValues, so
 * subclasses can set up before Start. Activate and DeActivate forward to childEventStart and
 * childEventStop, which subclasses override. SetValues receives a ColorTrigger's color ramp and
 * initial state.
 */
using UnityEngine;

public class TriggerTarget :MonoBehaviour {
	/*A superclass for objects with the capability to be triggered*/
	
	protected GameObject thisGameObject;
	public GameAudio MyGameAudio;
	void Awake(){
		thisGameObject= gameObject;
		initValues();
	}
	protected void Start () {
	}
	
	protected virtual void initValues() {
	}
	
	internal virtual void Activate() {
		childEventStart();
	}
	
	protected virtual void childEventStart() {
	}
	
	protected virtual void childEventStop() {
	}
	
	internal virtual void DeActivate() {
		childEventStop();
	}
	
	protected virtual void move() {
	}

	internal void DestroyMe() {
		Destroy(this.gameObject);
	}

	public virtual void SetValues (ColorTrigger.ColorTriggerEnum TriggerType, Color[] color, bool IsOn)
	{
	}
}
