/*
 * A pooled spawner whose objects follow a spline. Each launch attaches a PathMovement along
 * SplineControlPoints over AnimTime. Resetting a pooled object removes that component so the next
 * launch gets a fresh one. The path is drawn in the editor as a gizmo.
 */
using UnityEngine;

public class ObjectSpawnerOnPathTriggerTarget : ObjectSpawnerTriggerTarget {
	
	public Transform[] SplineControlPoints;
	private PathMovement myPathMovement;
	public float AnimTime;
	
	private bool ShouldDestroyOnComplete = true;
	
	void OnDrawGizmos() {
        iTween.DrawPath(SplineControlPoints, Color.blue);
	}

	protected override void initValuesOnSpawned (GameObject instantiatedObject, int indexNum) {
		base.initValuesOnSpawned(instantiatedObject, indexNum);
	}
	
	protected override void setToActive(GameObject gameObjectToActivate, bool boolValue) {
		base.setToActive(gameObjectToActivate, boolValue);
		PathMovement checkPathMovement = (PathMovement)gameObjectToActivate.GetComponent(typeof(PathMovement));
		// The check avoids stacking a second PathMovement when one is still attached, for example
		// if an object is relaunched before being reset.
		if (checkPathMovement == null) {
			myPathMovement = (PathMovement)gameObjectToActivate.AddComponent(typeof(PathMovement));
			myPathMovement.initMovement(SplineControlPoints, AnimTime, ShouldDestroyOnComplete);
		}
	}
	
	public override void ResetSpawnedObject (int mySpawnerPoolIndex) {
		base.ResetSpawnedObject(mySpawnerPoolIndex);
		Destroy(objectPool[mySpawnerPoolIndex].GetComponent(typeof(PathMovement)));
	}
}
