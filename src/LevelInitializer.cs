/*
 * Sets up a level when its scene starts: paints the background through the shared spawn
 * controller, gives the scene's player its starting checkpoint, then fades in the level music
 * through the spawn controller's audio controller. Other code can repaint later with ChangeColor
 * or read the start checkpoint with GetCheckpoint.
 */
using UnityEngine;

public class LevelInitializer : MonoBehaviour {

	/*
	 * This script is attached to a game object for each scene (usually called levelInitializer).
	 * This will set the spawn point the player starts from.
	 * 
	 * You can also manually set the Background Color.
	 * 
	 * Useful if you're testing a single level rather than starting at the beginning.
	 */

	public enum ColorEnum
	{
		Blue = 1,
		Green = 2,
		Purple = 3,
		Red = 4,
	}

	public Color LevelColor;
	public Checkpoint StartCheckpoint;
	private AudioController myAudioController;

	public MusicEnum LevelMusic = MusicEnum.MainTheme;

	public float TimeToFadeIn = 3f;

	/// <summary>
	/// When true, Start paints with NewColorEnum and ignores LevelColor.
	/// </summary>
	public bool OverRideWithEnum;
	public ColorEnum NewColorEnum;
	// Use this for initialization
	public void Start ()
	{
		// Made before the background is painted and AudioControllerObject is read.
		if(SpawnController.ThisSpawnController == null) {
			SpawnController.CreateSpawnController();
		}
		//Set the color of the background:
		if (OverRideWithEnum) {
			// Any exception here is only logged, so the rest of Start still runs.
			try{
				SpawnController.ThisSpawnController.BackgroundControllerObject.
					SetBGColor (NewColorEnum);
			}
			catch(System.Exception e){
				Debug.Log(e.Message);
			}
		}

		else{
			try{
				SpawnController.ThisSpawnController.BackgroundControllerObject.
					SetBGColor (LevelColor);
			}
			catch(System.Exception e){
				Debug.Log(e.Message);
			}

			
		}

		//Find the player and set new spawn points:
		Player thisPlayer = FindObjectOfType(typeof(Player)) as Player;
		// If no Player is loaded, no spawn point is set.
		if(thisPlayer != null) {
			thisPlayer.SetInitialSpawn(StartCheckpoint);
		}

		myAudioController = SpawnController.ThisSpawnController.AudioControllerObject;
		myAudioController.FadeinAudio(LevelMusic, 1f, TimeToFadeIn, false, true);

	}

	internal void ChangeColor(Color NewColor)
	{
		SpawnController.ThisSpawnController.BackgroundControllerObject.
			SetBGColor (NewColor);

	}

	internal Checkpoint GetCheckpoint ()
	{
		return StartCheckpoint;

	}
}
