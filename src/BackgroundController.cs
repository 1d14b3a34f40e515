/*
 * Paints the camera's background, moves the background layers with the player by their
 * parallax factors (0 stays put, 1 moves with the player) and fades a cover over the game on
 * pause and away again, in real time as the game's time stands still.
 */
using UnityEngine;
using System.Collections;

public class BackgroundController : MonoBehaviour {

	public Camera BackgroundCamera;
	public Transform[] Layers = new Transform[0];
	public float[] ParallaxFactors = new float[0];
	public GameObject Cover;

	private Vector3[] startPositions;
	private float fadeTime = 0.5f;

	void Awake() {
		SpawnController.ThisSpawnController.Register(this);
		startPositions = new Vector3[Layers.Length];
		for (int a = 0; a < Layers.Length; a++) {
			startPositions[a] = Layers[a].position;
		}
	}

	internal void SetBGColor(Color newColor) {
		BackgroundCamera.backgroundColor = newColor;
	}

	internal void SetBGColor(LevelInitializer.ColorEnum colorEnum) {
		switch (colorEnum) {
			case LevelInitializer.ColorEnum.Blue:
				SetBGColor(new Color(0.2f, 0.45f, 0.8f));
				break;
			case LevelInitializer.ColorEnum.Green:
				SetBGColor(new Color(0.3f, 0.65f, 0.25f));
				break;
			case LevelInitializer.ColorEnum.Purple:
				SetBGColor(new Color(0.5f, 0.25f, 0.65f));
				break;
			case LevelInitializer.ColorEnum.Red:
				SetBGColor(new Color(0.8f, 0.2f, 0.2f));
				break;
		}
	}

	internal void MoveBackgrounds(Vector3 playerPosition) {
		for (int a = 0; a < Layers.Length; a++) {
			Layers[a].position = startPositions[a] + new Vector3(playerPosition.x, playerPosition.y, 0) * ParallaxFactors[a];
		}
	}

	// True fades the game in (the cover away), false fades the cover over it.
	internal void FadeInGame(bool fadeIn) {
		iTween.FadeTo(Cover, new Hashtable { { "alpha", fadeIn ? 0f : 1f }, { "time", fadeTime }, { "ignoretimescale", true } });
	}
}
