/*
 * A door target driven by a ColorTrigger. Activation starts its lamp particles, plays the "on"
 * sound and slides the Door open with iTween; deactivation stops the particles, plays the "off"
 * sound and slides the door back. When ShouldUseColoredLamp is false, the lamp sprite is destroyed
 * at init and all particle and color handling is skipped, but the door still moves and its sounds
 * still play.
 */
using UnityEngine;
using System.Collections;

public class ColorTriggerTarget : TriggerTarget {
	
	private ColorTrigger.ColorTriggerEnum TriggerType;
	
	public GameObject Particle;
	public PackedSprite MySprite;
	public GameObject Door;
	
	private ParticleAnimator myParticleAnim;
	private ParticleEmitter myParticleEmit;
	
	public bool ShouldUseColoredLamp = true;
	
	protected override void initValues() {
		myParticleAnim = Particle.GetComponent<ParticleAnimator>();
		myParticleEmit = Particle.GetComponent<ParticleEmitter>();
		if (!ShouldUseColoredLamp) {
			// After this destroy, MySprite must never be touched again; every later use is guarded
			// by ShouldUseColoredLamp.
			Destroy(MySprite.gameObject);
		}
	}
	
	public override void SetValues(ColorTrigger.ColorTriggerEnum _triggerType, Color[] _color, bool isInitiallyOn) {
		if (ShouldUseColoredLamp) {
			TriggerType = _triggerType;
			myParticleAnim.colorAnimation = _color;
			startEmitting(isInitiallyOn);
			MySprite.PlayAnim(TriggerType.ToString());
		}
		// A trigger that starts on opens the door immediately, with its sound.
		if (isInitiallyOn) {
			playOpenDoorAnim();
		}
	}
	
	private void playOpenDoorAnim() {
		MyGameAudio.PlayAudio(GameAudio.soundTypeEnum.On, false, false, Vector3.zero, false);
		Hashtable myHash = new Hashtable();
		// Both door tweens move in local space over one second with linear easing. Open sits at x
		// = -13 and closed at x = 0, both at z = 3.
		myHash.Add("position", new Vector3(-13f, 0, 3f));
		myHash.Add("time", 1);
		myHash.Add("easetype", "linear");
		myHash.Add("islocal", true);
		iTween.MoveTo(Door, myHash);
	}
	
	private void playCloseDoorAnim() {
		MyGameAudio.PlayAudio(GameAudio.soundTypeEnum.Off, false, false, Vector3.zero, false);
		Hashtable myHash = new Hashtable();
		myHash.Add("position", new Vector3(0, 0, 3f));
		myHash.Add("time", 1);
		myHash.Add("easetype", "linear");
		myHash.Add("islocal", true);
		iTween.MoveTo(Door, myHash);
	}
	
	protected override void childEventStart() {
		startEmitting(true);
		playOpenDoorAnim();
	}
	
	protected override void childEventStop() {
		startEmitting(false);
		playCloseDoorAnim();
	}
	
	private void startEmitting(bool shouldEmit) {
		if (ShouldUseColoredLamp) {
			myParticleEmit.emit = shouldEmit;
		}
	}
	
}
