/*
 * A colored switch that turns a list of TriggerTarget objects on and off. Start picks the sprite
 * animation and a five-step particle color ramp for its color, activates itself if IsOn was
 * preset, and then hands the ramp and on state to every non-null target through SetValues.
 * Activate and DeActivate flip IsOn, toggle particle emission and forward to the targets. With
 * OneShot, the first activation takes the switch offline so it can never turn on again, though
 * DeActivate still works.
 */
using UnityEngine;

public class ColorTrigger : MonoBehaviour {
	
	public enum ColorTriggerEnum {
		Red = 1,
		Green = 2,
		Blue = 3,
		Yellow = 4
	}
	
	private bool isOffline;
	public ColorTriggerEnum TriggerType;
	public TriggerTarget[] TriggerTargets;
	public bool IsOn;
	public PackedSprite MySprite;
	public GameObject MyParticle;
	protected ParticleAnimator myParticleAnim;
	protected ParticleEmitter myParticleEmit;
	public GameAudio MyGameAudio;
	public bool OneShot = true;
	
	void Awake() {
		if (MyParticle != null) {
			myParticleAnim = MyParticle.GetComponent<ParticleAnimator>();
			myParticleEmit = MyParticle.GetComponent<ParticleEmitter>();
		}
	}
	
	protected void Start() {
		selectColor();
		if (IsOn) {
			// IsOn is cleared first so that Activate's !IsOn guard passes and the targets actually
			// get triggered.
			IsOn = false;
			Activate();
		}
		if (TriggerTargets != null) {
			for (int a = 0; a < TriggerTargets.Length; a++) {
				if (TriggerTargets[a] != null) {
					// When this switch has no particle animator, targets receive a freshly
					// computed ramp instead of the animator's colors.
					TriggerTargets[a].SetValues(TriggerType, myParticleAnim != null ? myParticleAnim.colorAnimation : setColorAnimColors(), IsOn);
				}
			}
		} else {
			Debug.Log("No TriggerTargets");
		}
	}
	
	private void selectColor() {
		if (MySprite != null) {
			MySprite.PlayAnim(TriggerType.ToString());
		}
		if (myParticleAnim != null) {
			myParticleAnim.colorAnimation = setColorAnimColors();
		}
	}
	
	/// <summary>
	/// Samples five evenly spaced points, 0, 0.25, 0.5, 0.75 and 1, across the ramp. The two ends
	/// get zero alpha and the middle gets full alpha.
	/// </summary>
	private Color[] setColorAnimColors() {
		Color[] colors = new Color[5];
		HSBColor baseHSB = getHSBfromColor();
		int colorCount = colors.Length;
		for (int a = 0; a < colorCount; a++) {
			colors[a] = getColorAtIndex(baseHSB, a / (colorCount - 1f));
		}
		return colors;
	}
	
	private HSBColor getHSBfromColor() {
		if (TriggerType == ColorTriggerEnum.Red) {
			return HSBColor.FromColor(Color.red);
		}
		if (TriggerType == ColorTriggerEnum.Green) {
			return HSBColor.FromColor(Color.green);
		}
		if (TriggerType == ColorTriggerEnum.Blue) {
			return HSBColor.FromColor(Color.blue);
		}
		if (TriggerType == ColorTriggerEnum.Yellow) {
			return HSBColor.FromColor(Color.yellow);
		}
		// Reached only if TriggerType holds a value outside the four named colors.
		throw new System.Exception("No such color");
	}
	
	private Color getColorAtIndex(HSBColor myHSB, float percentage) {
		float hueAngle = -10f;
		// Intensity is |sin(percentage·π)|, so 0.25 gives about 0.71 and 0.5 gives 1.
		float intensity = Mathf.Abs(Mathf.Sin(percentage * Mathf.PI));
		HSBColor modifiedHSB = getModifiedHSB(myHSB, hueAngle, intensity);
		return HSBColor.ToColor(modifiedHSB);
	}
	
	private HSBColor getModifiedHSB(HSBColor myHSB, float angle, float multiplicator) {
		HSBColor modifiedHSB = myHSB;
		// With angle -10 and multiplicator 1, the hue rises by 10/256 ≈ 0.039. The shift shrinks
		// toward the ramp's ends, where the multiplicator falls to 0.
		modifiedHSB.h -= angle * multiplicator / 256f;
		if (modifiedHSB.h < 0f) {
			modifiedHSB.h++;
		}
		// Alpha reuses the multiplicator, so the ramp fades in, peaks and fades out.
		modifiedHSB.a = multiplicator;
		return modifiedHSB;
	}
	
	private void trigger() {
		if (MyGameAudio != null) {
			MyGameAudio.PlayAudio(GameAudio.soundTypeEnum.On, false, false, Vector3.zero, false);
		}
		// Assumes TriggerTargets is non-null, unlike the null check in Start.
		for (int a = 0; a < TriggerTargets.Length; a++) {
			if (TriggerTargets[a] != null) {
				TriggerTargets[a].Activate();
			}
		}
	}
	
	private void unTrigger() {
		for (int a = 0; a < TriggerTargets.Length; a++) {
			if (TriggerTargets[a] != null) {
				TriggerTargets[a].DeActivate();
			}
		}
	}
	
	internal virtual void Activate() {
		if (!isOffline && !IsOn) {
			IsOn = true;
			startEmitting(true);
			trigger();
			if (OneShot) {
				isOffline = true;
			}
		}
	}
	
	internal virtual void DeActivate() {
		if (IsOn) {
			IsOn = false;
			unTrigger();
			startEmitting(false);
		}
	}
	
	private void startEmitting(bool shouldEmit) {
		if (myParticleEmit != null) {
			myParticleEmit.emit = shouldEmit;
		}
	}
	
}
