/*
 * A TriggerTarget that keeps a fixed pool of PoolNum instances and, while active, launches one
 * every SpawnRate seconds after InitialSpawnTime. Instances are created up front and parked 100
 * units back on z from the spawn point. Launching moves one forward by that offset and activates
 * it. ResetSpawnedObject, called with a pool index, deactivates it and parks it again. Only
 * instances with a Collectable, EnemyObject or MenuPlayer component receive the spawner and index
 * and start inactive. Spawning stops after NumToSpawn launches or on deactivation.
 */
using UnityEngine;

public class ObjectSpawnerTriggerTarget : TriggerTarget {
	
	/// <summary>
	/// The enum name is the method name passed to InvokeRepeating and CancelInvoke, so renaming
	/// launchObject breaks spawning.
	/// </summary>
	protected enum coRoutineFunction {
		launchObject = 1
	}
	
	public int NumToSpawn;
	protected int numSpawned;
	public float InitialSpawnTime;
	public float SpawnRate;
	public Object ObjectTypeToSpawn;
	/// <summary>
	/// Parking offset: pooled instances wait at the spawn position minus (0, 0, 100) until they are
	/// launched.
	/// </summary>
	private Vector3 replacementSpawnVector = new Vector3(0, 0, 100);
	
	
	public int PoolNum;
	public bool ObjectsToSpawnAreKinematic;
	internal GameObject[] objectPool;

	public Vector2 ForceVector;
	public ForceMode ForceType;
	public bool ShouldUseCustomSpawnLocation;
	public Transform CustomSpawnPos;
	protected bool isActive;
	public bool IsActiveAtStart;
	
	public Vector3 AddedRotationToSpawnedObjects;
	public Transform SpawnParent;
	
	protected override void initValues() {
		initPool();
		if (IsActiveAtStart) {
			childEventStart();
		}
	}
	
	private void initPool() {
		objectPool = new GameObject[PoolNum];
		for (int a = 0; a < PoolNum; a++) {
			addToPool(a);
		}
	}
	
	private void addToPool(int indexNum) {
		GameObject instantiatedObject;
		
		Quaternion myQuat = Quaternion.identity;
		// Adds the configured Euler angles to the identity rotation for every instance.
		myQuat.eulerAngles += AddedRotationToSpawnedObjects;
		
		if (ShouldUseCustomSpawnLocation) {
			instantiatedObject = (GameObject)Instantiate(ObjectTypeToSpawn, CustomSpawnPos.position-replacementSpawnVector, myQuat);
		} else {
			instantiatedObject = (GameObject)Instantiate(ObjectTypeToSpawn, transform.position-replacementSpawnVector, myQuat);
		}
		instantiatedObject.name = ObjectTypeToSpawn.name;
		instantiatedObject.transform.parent = SpawnParent;
		initValuesOnSpawned(instantiatedObject, indexNum);
	}
	
	protected override void childEventStart() {
		// The isActive guard stops a second repeating invoke from doubling the spawn rate.
		if (!isActive) {
			isActive = true;
			InvokeRepeating(coRoutineFunction.launchObject.ToString(), InitialSpawnTime, SpawnRate);
		}
	}
	
	protected override void childEventStop() {
		isActive = false;
		CancelInvoke(coRoutineFunction.launchObject.ToString());
	}
	
	protected virtual void launchObject() {
		bool hasSpawned = false;
		for (int a = 0; a < PoolNum; a++) {
			// Takes the first inactive instance. If every instance is already out, this tick
			// spawns nothing and is not counted.
			if (objectPool[a].active == false) {
				activateSpawnedObject(objectPool[a]);
				hasSpawned = true;
				break;
			}
		}
		if (hasSpawned) {
			numSpawned++;
			// With NumToSpawn at 0 or below, the count never equals it, and launching continues
			// until deactivated.
			if (numSpawned == NumToSpawn) {
				CancelInvoke(coRoutineFunction.launchObject.ToString());
			}
		}
	}
	
	private void activateSpawnedObject(GameObject gameObjectToActivate) {
		// Undoes the parking offset before the object is shown.
		gameObjectToActivate.transform.Translate(replacementSpawnVector);
		setToActive(gameObjectToActivate, true);
	}
	
	protected virtual void setToActive(GameObject gameObjectToActivate, bool boolValue) {
		gameObjectToActivate.active = boolValue;
		if (boolValue == true) {
			// Non-kinematic instances get their rotation and velocity cleared so a reused one
			// starts fresh. The launch force is then applied if ForceVector is nonzero, with the
			// Vector2 widened to z = 0.
			if (!this.ObjectsToSpawnAreKinematic) {
				gameObjectToActivate.rigidbody.rotation = Quaternion.identity;
				gameObjectToActivate.rigidbody.velocity = Vector3.zero;
				gameObjectToActivate.rigidbody.WakeUp();
				if (this.ForceVector != Vector2.zero) {
					gameObjectToActivate.rigidbody.AddForce(this.ForceVector, this.ForceType);
				}
			}
		}
	}
	
	protected virtual void initValuesOnSpawned(GameObject instantiatedObject, int indexNum) {
		
		// The slot is filled before the component lookups, so every index holds an instance even
		// when none of the three components is found.
		objectPool[indexNum] = instantiatedObject;
		
		Collectable collectable = (Collectable)instantiatedObject.GetComponent(typeof(Collectable));
		if (collectable != null) {
			collectable.AddSpawnValues(this, indexNum);
			setToActive(instantiatedObject, false);
		} else {
			EnemyObject enemyObject = (EnemyObject)instantiatedObject.GetComponent(typeof(EnemyObject));
			if (enemyObject != null) {
				enemyObject.AddSpawnValues(this, indexNum);
				setToActive(instantiatedObject, false);
			} else {
				MenuPlayer menuPlayer = (MenuPlayer)instantiatedObject.GetComponent(typeof(MenuPlayer));
				if (menuPlayer != null) {
					menuPlayer.AddSpawnValues(this, indexNum);
					setToActive(instantiatedObject, false);
				}
			}
		}
	}
	
	public virtual void ResetSpawnedObject(int mySpawnerPoolIndex) {
		if (!this.ObjectsToSpawnAreKinematic) {
			objectPool[mySpawnerPoolIndex].rigidbody.rotation = Quaternion.identity;
			objectPool[mySpawnerPoolIndex].rigidbody.velocity = Vector3.zero;
			objectPool[mySpawnerPoolIndex].rigidbody.Sleep();	
		}		
		setToActive(objectPool[mySpawnerPoolIndex], false);
		// Parks the instance relative to the current spawn point, which may have moved since the
		// pool was built.
		objectPool[mySpawnerPoolIndex].transform.position = (ShouldUseCustomSpawnLocation ? CustomSpawnPos.position : this.transform.position) - replacementSpawnVector;
	}
	
	
}
