/*
 * Picks and plays the player's animations on a PackedSprite by name: an animation event with a
 * direction plays Go, Push or Wind followed by the direction (Fly, Interacting, Wind), and a
 * PlayerAnimEnum or OtherAnims member plays the animation of that name. One shared instance.
 */
using UnityEngine;

public class AnimController {

	private static AnimController instance;

	internal GameEnums.AnimEventEnum CurrentAnimEvent = GameEnums.AnimEventEnum.Fly;
	private AnimSet.OrientationEnum lastOrientation = AnimSet.OrientationEnum.None;

	public static AnimController Instance {
		get {
			if (instance == null) {
				instance = new AnimController();
			}
			return instance;
		}
	}

	// The main direction of a movement from one position to another; angle is its angle in degrees.
	internal static AnimSet.OrientationEnum getOrientation(Vector3 from, Vector3 to, out float angle) {
		Vector3 move = to - from;
		angle = Mathf.Atan2(move.y, move.x) * Mathf.Rad2Deg;
		if (move.x == 0 && move.y == 0) {
			return AnimSet.OrientationEnum.None;
		}
		if (Mathf.Abs(move.x) >= Mathf.Abs(move.y)) {
			return move.x > 0 ? AnimSet.OrientationEnum.Right : AnimSet.OrientationEnum.Left;
		}
		return move.y > 0 ? AnimSet.OrientationEnum.Up : AnimSet.OrientationEnum.Down;
	}

	internal void PlayAnim(PackedSprite sprite, GameEnums.AnimEventEnum animEvent, AnimSet.OrientationEnum orientation) {
		CurrentAnimEvent = animEvent;
		lastOrientation = orientation;
		string prefix = null;
		if (animEvent == GameEnums.AnimEventEnum.Fly) {
			prefix = "Go";
		} else if (animEvent == GameEnums.AnimEventEnum.Interacting) {
			prefix = "Push";
		} else if (animEvent == GameEnums.AnimEventEnum.Wind) {
			prefix = "Wind";
		}
		if (prefix != null && orientation != AnimSet.OrientationEnum.None) {
			sprite.PlayAnim(prefix + orientation.ToString());
		}
	}

	internal void PlayAnim(PackedSprite sprite, GameEnums.PlayerAnimEnum anim) {
		sprite.PlayAnim(anim.ToString());
	}

	internal void PlayAnim(PackedSprite sprite, GameEnums.OtherAnims anim) {
		sprite.PlayAnim(anim.ToString());
	}

	// The push animation towards the contact (the contact normal points from the other object to the player).
	internal void PlayPlayerEventAnim(PackedSprite sprite, Vector3 position, Collision collision) {
		float angle;
		PlayAnim(sprite, GameEnums.AnimEventEnum.Interacting, getOrientation(position, position - collision.contacts[0].normal, out angle));
	}

	// Plays the push animation when it is not already playing in that direction; true while touching something.
	internal bool CheckAndPlayAnim(PackedSprite sprite, Vector3 position, Collision collision) {
		if (collision.contacts.Length == 0) {
			return false;
		}
		float angle;
		AnimSet.OrientationEnum orientation = getOrientation(position, position - collision.contacts[0].normal, out angle);
		if (CurrentAnimEvent != GameEnums.AnimEventEnum.Interacting || orientation != lastOrientation) {
			PlayAnim(sprite, GameEnums.AnimEventEnum.Interacting, orientation);
		}
		return true;
	}

	internal void PlayPlayerWindAnim(PackedSprite sprite, Vector3 position, Vector3 moveVector) {
		float angle;
		PlayAnim(sprite, GameEnums.AnimEventEnum.Wind, getOrientation(position - moveVector, position, out angle));
	}

	// Plays the wind animation when the movement's direction changes.
	internal void CheckAndPlayAnimInWind(PackedSprite sprite, Vector3 position, Vector3 moveVector) {
		float angle;
		AnimSet.OrientationEnum orientation = getOrientation(position - moveVector, position, out angle);
		if (orientation != AnimSet.OrientationEnum.None && (CurrentAnimEvent != GameEnums.AnimEventEnum.Wind || orientation != lastOrientation)) {
			PlayAnim(sprite, GameEnums.AnimEventEnum.Wind, orientation);
		}
	}
}
