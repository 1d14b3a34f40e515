/*
 * A player figure spawned by an ObjectSpawnerTriggerTarget (menu scenes); Reset hands it back
 * to its spawner's pool.
 */
using UnityEngine;

public class MenuPlayer : MonoBehaviour {

	private ObjectSpawnerTriggerTarget mySpawner;
	private int mySpawnerPoolIndex;

	internal void AddSpawnValues(ObjectSpawnerTriggerTarget objectSpawnerTriggerTarget, int indexNum) {
		mySpawner = objectSpawnerTriggerTarget;
		mySpawnerPoolIndex = indexNum;
	}

	internal void Reset() {
		mySpawner.ResetSpawnedObject(mySpawnerPoolIndex);
	}
}
