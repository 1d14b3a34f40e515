/*
 * The music tracks the AudioController's MusicClips are tagged with.
 */
public enum MusicEnum {
	MainTheme,
	Menu
}
