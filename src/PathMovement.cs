/*
 * Moves its game object along a spline of Transforms over animTime seconds, placing it each frame
 * with iTween.PutOnPath at the fraction of time elapsed. Once the fraction reaches 1, it asks an
 * EnemyObject on the same object to destroy itself, or else resets a MenuPlayer.
 */
using UnityEngine;

public class PathMovement : MonoBehaviour {
	public bool IsMoving = false;
	public Transform[] SplineControlPoints;
	public bool DestroyWhenPathComplete = true;

	public float animTime = 0.0f;
	private float startTime;
	private float timeSpend;
	private float percentComplete;
	private GameObject thisGameObject;
	// Use this for initialization
	void Start () {
		if(IsMoving){
			initMovement(SplineControlPoints,animTime,DestroyWhenPathComplete);
		}
		thisGameObject = gameObject;
	}

	public void initMovement(Transform[] _controlPoints, float _time, bool shouldDestroyOnComplete){
		IsMoving = true;
		animTime = _time;
		SplineControlPoints = _controlPoints;
		DestroyWhenPathComplete = shouldDestroyOnComplete;
		// Timing counts from this call, so calling initMovement again restarts the path from its
		// beginning.
		startTime = Time.time;
	}
	// Update is called once per frame
	void Update () {
		if(IsMoving){
			timeSpend = Time.time - startTime;
			// Reduces to timeSpend / animTime. For example, with animTime 4 and 2 s elapsed: 2 /
			// 0.04 * 0.01 = 0.5, halfway along the path.
			percentComplete = timeSpend / ( animTime * 0.01f ) * 0.01f ;
			// An object with neither an EnemyObject nor a MenuPlayer gets no end-of-path handling
			// here.
			if(percentComplete >= 1.0f){
				EnemyObject thisEnemyObject = (EnemyObject)thisGameObject.GetComponent(typeof(EnemyObject));
				if(thisEnemyObject != null){
					thisEnemyObject.DestroyMe();
				}else{
					MenuPlayer thisMenuPlayer = (MenuPlayer)thisGameObject.GetComponent(typeof(MenuPlayer));
					if(thisMenuPlayer != null){
						thisMenuPlayer.Reset();
					}
				}
			}
			iTween.PutOnPath(thisGameObject,SplineControlPoints, percentComplete);
		}

	}
}
