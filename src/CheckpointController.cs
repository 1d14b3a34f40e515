/*
 * Keeps the last checkpoint the player reached (null until one is) and where the player
 * respawns without one: the level's start checkpoint, else where the player stood at the start.
 */
using UnityEngine;

public class CheckpointController : MonoBehaviour {

	private Checkpoint lastCheckpoint;
	private Vector3 startPosition;

	void Awake() {
		SpawnController.ThisSpawnController.Register(this);
	}

	void Start() {
		Player thisPlayer = FindObjectOfType(typeof(Player)) as Player;
		if (thisPlayer != null) {
			startPosition = thisPlayer.transform.position;
		}
	}

	internal void SetLastCheckpoint(Checkpoint checkpoint) {
		lastCheckpoint = checkpoint;
	}

	internal Checkpoint GetLastCheckpoint() {
		return lastCheckpoint;
	}

	internal Vector3 GetSpawnPosition() {
		LevelInitializer levelInitializer = FindObjectOfType(typeof(LevelInitializer)) as LevelInitializer;
		if (levelInitializer != null && levelInitializer.GetCheckpoint() != null) {
			return levelInitializer.GetCheckpoint().SpawnPos;
		}
		return startPosition;
	}
}
