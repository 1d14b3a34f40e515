/*
 * An enemy turret that, while the player is in range, turns toward the player and fires pooled
 * projectiles. Range is set by ChildTriggerEntered and ChildTriggerExited. Each physics step
 * rotates the turret (if CanRotate) and checks whether the muzzle points within ShootAngle of the
 * player. If it does, a coroutine fires every ShotIntervalInSeconds until aim is lost or the
 * player leaves. A shot is skipped when a layer-11 collider blocks the line, and otherwise uses
 * the first available projectile from a pool built in Awake.
 */
using UnityEngine;
using System.Collections;

public class Turret : EnemyObject {
	
	enum invokeFunctionsEnum {
		shoot = 1
	}
	
	public Object myProjectileType;
	public float ShotIntervalInSeconds;
	public float ProjectileSpeed;
	public int AvaliableProjectiles;
	private Projectile[] projectiles;
	
	public float rotationSpeed;
	public float ShootAngle = 20.0f;
	private bool withinRange;
	private bool isShooting;
	public bool CanRotate = true;
	
	public GameObject muzzle;
	private Transform muzzleTransform;
	public Transform mountTransform;
	private Transform playerTransform;
	
	private float lastShotTime;
	private Vector3 spawnHoldPos;
	
	void Awake() {
		
		myPlayer = FindObjectOfType(typeof(Player)) as Player;
		playerTransform = myPlayer.transform;
		
		thisGameObject = gameObject;
		this.thisTransform = transform;
		// Idle projectiles wait at the turret's x and y but at z = -1000.
		this.spawnHoldPos = new Vector3(thisTransform.position.x, thisTransform.position.y, -1000);
		
		muzzleTransform = muzzle.transform;
		spawnProjectiles();
	}
	
	
	void spawnProjectiles() {
 		projectiles = new Projectile[AvaliableProjectiles];
		for (int a = 0; a < AvaliableProjectiles; a++) {
			GameObject instantiatedObject = (GameObject)Instantiate(myProjectileType, spawnHoldPos, Quaternion.identity);
			Projectile currentProjectile = (Projectile)instantiatedObject.GetComponent(typeof(Projectile));
			// Each projectile ignores the mount's collider so it does not hit its own base.
			currentProjectile.AddToCollisionIgnoreList(mountTransform.collider);
			currentProjectile.SetSpawnHoldPos(spawnHoldPos);
			currentProjectile.DeActivate();
			projectiles[a] = currentProjectile;
		}
	}
	
	void FixedUpdate() {
		if (CanRotate) {
			if (withinRange) {
				Vector3 differenceVector = (mountTransform.position - playerTransform.position);
		        // The vector runs from player to mount, so a player directly below the mount gives
		        // 0°, and the negated angle becomes the z rotation.
		        float rotation_z = Mathf.Atan2(differenceVector.x, differenceVector.y) * Mathf.Rad2Deg;
		        Quaternion qTo = Quaternion.Euler(0.0f, 0.0f, -rotation_z);
		        // A Slerp factor of rotationSpeed·deltaTime eases toward the target each step
		        // instead of snapping.
		        thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, qTo, rotationSpeed * Time.deltaTime);
				decideWhetherToShoot();
			}
		} else if (withinRange) {
			decideWhetherToShoot();
		}
		
	}

	void decideWhetherToShoot() {
		Vector3 vA = (muzzleTransform.position - this.transform.position).normalized;
		Vector3 vB = (playerTransform.position - this.transform.position).normalized;
		// Measures the angle between the muzzle direction and the player direction; the clamp
		// keeps Acos defined when rounding pushes the dot past ±1. A perpendicular player gives
		// 90°, outside the default 20°.
		if (Mathf.Rad2Deg*Mathf.Acos(Mathf.Clamp(Vector3.Dot(vA, vB), -1f, 1f)) < ShootAngle) {	
			if (!isShooting) {
				// The interval check stops a quick loss and regain of aim from firing sooner than
				// ShotIntervalInSeconds after the last shot.
				if(Time.time - lastShotTime > ShotIntervalInSeconds) {
            		StartCoroutine(startShooting());
				}
			}
		} else {
			if (isShooting) {
				stopShooting();
			}
		}
	}
	
	IEnumerator startShooting() {
	    isShooting = true;
		while (isShooting) {
        	shoot();
        	yield return new WaitForSeconds(ShotIntervalInSeconds);
		}
	}
	
	void stopShooting() {
		isShooting = false;
	}
	
	void shoot() {
		lastShotTime = Time.time;
		
		// Only layer 11 blocks shots, and the ray is cast only as far as the player.
		int layerMask11 = 1 << 11;
		// Assigning to a Vector2 drops z, so the ray direction and length lie in the x/y plane.
		Vector2 difference = playerTransform.position - muzzleTransform.position;
        Ray ray = new Ray(muzzleTransform.position, difference);
		if (!Physics.Raycast(ray, difference.magnitude, layerMask11)) {
	        loadProjectileAndFire();
		}
	}
	
	void loadProjectileAndFire() {
		
		Vector2 shotOrientation = getShotOrientation();
		bool isSuccess = false;
		for (int a = 0; a < AvaliableProjectiles; a++) {
			if (projectiles[a].IsAvaliable()) {
				projectiles[a].ActivateAndRelocate(muzzleTransform, shotOrientation);
				projectiles[a].SetProjectileSpeedAndOrientation(ProjectileSpeed, shotOrientation, this.thisTransform.rotation);
				isSuccess = true;
				break;
			}
		}	
		
		// When every projectile is in flight, the shot is lost and an error is logged.
		if (isSuccess == false) {
			 Debug.LogError("OH NOES, NO MORE PROJECTILES");
		}
	}
	
	Vector2 getShotOrientation() {
		return (muzzleTransform.position - thisTransform.position).normalized;
	}
	
	/* TriggerCallers */
	
	internal override void ChildTriggerEntered() {
		withinRange = true;
	}
	
	internal override void ChildTriggerExited() {
		withinRange = false;
		// Leaving range also ends the firing loop, which checks isShooting before each shot.
		stopShooting();
	}
	
}
