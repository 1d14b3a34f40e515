/*
 * The directions a player animation can face. None means no movement, so no direction.
 */
public class AnimSet {

	public enum OrientationEnum {
		None, Up, Down, Left, Right
	}
}
