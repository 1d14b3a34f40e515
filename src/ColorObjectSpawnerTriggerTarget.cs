/*
 * A pooled object spawner whose particle emitter follows its on/off state: emission starts when
 * spawning starts and stops when it stops. SetValues applies the color trigger's color ramp and
 * sprite animation, and begins spawning right away when the trigger starts on.
 */
using UnityEngine;

public class ColorObjectSpawnerTriggerTarget : ObjectSpawnerTriggerTarget {
	
	private ColorTrigger.ColorTriggerEnum TriggerType;
	
	public GameObject Particle;
	public PackedSprite MySprite;
	
	private ParticleAnimator myParticleAnim;
	private ParticleEmitter myParticleEmit;
	
	/// <summary>
	/// The particle components are fetched before base.initValues, because the base may call
	/// childEventStart when IsActiveAtStart is set, and that override needs myParticleEmit.
	/// </summary>
	protected override void initValues() {
		myParticleAnim = Particle.GetComponent<ParticleAnimator>();
		myParticleEmit = Particle.GetComponent<ParticleEmitter>();
		base.initValues();
	}
	
	public override void SetValues(ColorTrigger.ColorTriggerEnum _triggerType, Color[] _color, bool isInitiallyOn) {
		TriggerType = _triggerType;
		myParticleAnim.colorAnimation = _color;
		startEmitting(isInitiallyOn);
		if (isInitiallyOn) {
			childEventStart();
		}
		MySprite.PlayAnim(TriggerType.ToString());
	}
	
	protected override void childEventStart() {
		startEmitting(true);
		base.childEventStart();
	}
	
	protected override void childEventStop() {
		startEmitting(false);
		base.childEventStop();
	}
	
	private void startEmitting(bool shouldEmit) {
		myParticleEmit.emit = shouldEmit;
	}
	
}
