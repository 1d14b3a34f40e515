/*
 * Exercises level objects in the physics scene: colour switches and doors, timers, a weighing
 * scale, object spawners and their pools, turrets and projectiles, rollers, rocks, ice walls,
 * hatches and destroyers. Small builders place each object with a BoxCollider and, by default, a
 * gravity-free rigidbody with a set velocity. They also add the audio, particles or child
 * transforms that each component reads, and they are called inside the level-load callback. Tests
 * then run the engine for set spans of simulated time and check positions, activity, sounds read
 * back from GameAudio, and counts of objects by name.
 */
using System;
using UnityEngine;
using Xunit;

public class LevelObjectTests {

	internal static void Load(Action<Player> build) {
		// No time is run here; each test runs the engine itself.
		SceneHelper.Fresh();
		SceneHelper.Level("Level_s01e01", build);
	}

	internal static GameObject At(string name, float x, float y, float size = 2f, bool trigger = false, Transform parent = null) {
		GameObject go = LevelScene.Make(name, x, y, parent);
		return Shape(go, size, trigger);
	}

	static GameObject Shape(GameObject go, float size, bool trigger) {
		BoxCollider box = go.AddComponent<BoxCollider>();
		// A cube of side size centred on the object; trigger boxes report overlaps without
		// blocking.
		box.size = Vector3.one * size;
		box.isTrigger = trigger;
		return go;
	}

	internal static Rigidbody Move(GameObject go, float mass, float vx, float vy = 0f) {
		Rigidbody body = go.AddComponent<Rigidbody>();
		// Gravity is off so bodies keep their velocity in the XY plane; Rock turns it back on when
		// asked.
		body.useGravity = false;
		body.mass = mass;
		body.velocity = new Vector3(vx, vy, 0);
		return body;
	}

	internal static RollerCollectable Roller(GameObject go) {
		// The renderer is what the tests inspect: an exploded roller has it disabled before the
		// object itself goes.
		go.AddComponent<MeshRenderer>();
		LevelScene.Audio(go);
		RollerCollectable roller = go.AddComponent<RollerCollectable>();
		// The explosion prefab is what Count("Explosion(Clone)") later finds.
		roller.explosion = Engine.Prefab("Explosion");
		return roller;
	}

	internal static RollerCollectable Roller(float x, float y, float vx) {
		GameObject go = At("Roller", x, y, 1f);
		Move(go, 2f, vx);
		return Roller(go);
	}

	static GameObject RollerPrefab() {
		// A template at rest with mass 1; pool objects built from it carry the Roller name and
		// component, which the spawner test checks.
		GameObject prefab = Shape(Engine.Prefab("Roller"), 1f, false);
		Move(prefab, 1f, 0);
		Roller(prefab);
		return prefab;
	}

	static Rock Rock(float x, float y, float vx, float mass = 1f, bool gravity = false) {
		GameObject go = At("Rock", x, y, 1f);
		// Move turns gravity off, so it is set again afterwards for the falling rocks of the scale
		// test.
		Move(go, mass, vx).useGravity = gravity;
		LevelScene.Audio(go);
		return go.AddComponent<Rock>();
	}

	static IceWall Ice(float x, float y) {
		GameObject go = At("IceWall", x, y);
		LevelScene.Audio(go);
		IceWall wall = go.AddComponent<IceWall>();
		// The two child points sit one unit above and below the wall; a break shows as their layer
		// changing to NoCollision.
		wall.topCo = LevelScene.Make("Top", x, y + 1, go.transform);
		wall.butCo = LevelScene.Make("Bottom", x, y - 1, go.transform);
		return wall;
	}

	// The last sound the object's GameAudio played, or null.
	internal static string Sound(Component c) {
		// A null clip means the object's GameAudio has played nothing.
		AudioClip clip = c.GetComponent<GameAudio>().myAudioSource.clip;
		return clip == null ? null : clip.name;
	}

	internal static int Count(string name) {
		// Counts every Transform named exactly name, so clones are counted under their "(Clone)"
		// names.
		return Array.FindAll((Transform[])UnityEngine.Object.FindObjectsOfType(typeof(Transform)), t => t.name == name).Length;
	}

	internal static void Near(Vector3 expected, Vector3 actual) {
		// Passes when the vectors lie within 0.05 of each other; the message prints both.
		Assert.True((expected - actual).magnitude < 0.05f, expected + " != " + actual);
	}

	static GameObject Particles(string name, GameObject parent) {
		// A child at the parent's position carrying the animator and emitter that the colour
		// objects read.
		GameObject go = LevelScene.Make(name, parent.transform.position.x, parent.transform.position.y, parent.transform);
		go.AddComponent<ParticleAnimator>();
		go.AddComponent<ParticleEmitter>();
		return go;
	}

	static ColorTriggerTarget ColorDoor(float x, float y) {
		GameObject go = LevelScene.Make("ColorDoor", x, y);
		ColorTriggerTarget target = go.AddComponent<ColorTriggerTarget>();
		target.Particle = Particles("Lamp", go);
		target.MySprite = LevelScene.Sprite(target.Particle);
		target.Door = LevelScene.Make("Door", x, y, go.transform);
		// The door starts at local (0, 0, 3); turning the switch on slides it to (-13, 0, 3).
		target.Door.transform.localPosition = new Vector3(0, 0, 3);
		target.MyGameAudio = LevelScene.Audio(go);
		return target;
	}

	static ColorTrigger Switch(float x, float y, TriggerTarget target) {
		GameObject go = LevelScene.Make("ColorTrigger", x, y);
		ColorTrigger trigger = go.AddComponent<ColorTrigger>();
		// The orb is a solid 1-unit box at the switch; moving it onto a sub-switch is what turns
		// the switch on or off.
		trigger.MyParticle = At("Orb", x, y, 1f);
		trigger.MyParticle.AddComponent<ParticleAnimator>();
		trigger.MyParticle.AddComponent<ParticleEmitter>();
		// Red is the default; tests override it where another colour is checked.
		trigger.TriggerType = ColorTrigger.ColorTriggerEnum.Red;
		trigger.MySprite = LevelScene.Sprite(go);
		trigger.MyGameAudio = LevelScene.Audio(go);
		trigger.TriggerTargets = new[] { target };
		return trigger;
	}

	static void SubSwitch(ColorTrigger parent, float x, float y, bool on) {
		// A 2-unit trigger box; IsOnSwitch decides whether the orb entering it turns the parent on
		// or off.
		ColorTriggerSubTrigger sub = At("SubSwitch", x, y, 2f, true).AddComponent<ColorTriggerSubTrigger>();
		sub.ParentColorTrigger = parent;
		sub.IsOnSwitch = on;
	}

	/// <summary>
	/// first and rate time the launches: with first 1 and rate 1, nothing is out at 0.9 s and one
	/// object is out at 1.1 s.
	/// </summary>
	static T Spawner<T>(float x, float y, GameObject prefab, int pool, int num, float first, float rate) where T : ObjectSpawnerTriggerTarget {
		T spawner = LevelScene.Make("Spawner", x, y).AddComponent<T>();
		spawner.ObjectTypeToSpawn = prefab;
		spawner.PoolNum = pool;
		spawner.NumToSpawn = num;
		spawner.InitialSpawnTime = first;
		spawner.SpawnRate = rate;
		spawner.IsActiveAtStart = true;
		return spawner;
	}

	static int Active(GameObject[] pool) {
		// GameObject.active is the flag that marks a pooled object as in play or not.
		return Array.FindAll(pool, o => o.active).Length;
	}

	// One pooled projectile; with range > 0 the mount is a range trigger, else the turret's body.
	internal static Turret Turret(float x, float y, float range) {
		GameObject go = LevelScene.Make("Turret", x, y);
		Turret turret = go.AddComponent<Turret>();
		// The projectile is a 1-unit trigger box, so its hits are reported as overlaps.
		GameObject prefab = Shape(Engine.Prefab("Projectile"), 1f, true);
		prefab.AddComponent<ParticleSystem>();
		prefab.AddComponent<Projectile>().ParticleExplosion = Engine.Prefab("Blast").AddComponent<ParticleSystem>();
		turret.myProjectileType = prefab;
		turret.AvaliableProjectiles = 1;
		turret.ShotIntervalInSeconds = 1f;
		turret.ProjectileSpeed = 30f;
		turret.rotationSpeed = 5f;
		// The muzzle sits 2 below the turret's centre; the turret test compares its direction with
		// the player's to judge the aim.
		turret.muzzle = LevelScene.Make("Muzzle", x, y - 2, go.transform);
		if (range > 0) {
			// A trigger box of side range centred on the turret, so a range of 30 reaches 15 units
			// out each way.
			turret.mountTransform = At("Range", x, y, range, true, go.transform).transform;
			turret.mountTransform.gameObject.AddComponent<TurretRangeCollision>();
		} else {
			// With no range, the turret's own solid 2-unit box is the mount, and the projectile
			// test hits it to destroy a turret.
			turret.mountTransform = Shape(go, 2f, false).transform;
		}
		return turret;
	}

	// Switches and doors.
	[Fact]
	public void ColorSwitchOpensItsDoorAndClosesItAgain() {
		ColorTrigger trigger = null;
		ColorTriggerTarget target = null;
		SceneHelper.Spawned(p => {
			target = ColorDoor(10, 30);
			trigger = Switch(0, 30, target);
			SubSwitch(trigger, 5, 30, true);
			SubSwitch(trigger, -5, 30, false);
		});
		ParticleEmitter lamp = target.Particle.GetComponent<ParticleEmitter>();
		// Before any switching, the door takes the switch's Red and shares the orb's colour
		// animation object itself, not a copy.
		Assert.Equal("Red", target.MySprite.CurrentAnim);
		Assert.Same(trigger.MyParticle.GetComponent<ParticleAnimator>().colorAnimation, target.Particle.GetComponent<ParticleAnimator>().colorAnimation);
		Assert.False(lamp.emit);
		// Moving the orb onto the on-sub-switch at x 5 turns the switch on; 1.2 s is enough for
		// the door to finish sliding.
		trigger.MyParticle.transform.position = new Vector3(5, 30, 0);
		Engine.Run(1.2f);
		Assert.True(trigger.IsOn && lamp.emit);
		Near(new Vector3(-13, 0, 3), target.Door.transform.localPosition);
		// Onto the off-sub-switch at x -5: the switch is off again and the door is back home.
		trigger.MyParticle.transform.position = new Vector3(-5, 30, 0);
		Engine.Run(1.2f);
		Assert.False(trigger.IsOn || lamp.emit);
		Near(new Vector3(0, 0, 3), target.Door.transform.localPosition);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ColorTimerSwitchesByItsTimersButOneShotOnlyOnce() {
		ColorTriggerTimer cycling = null, oneShot = null;
		Load(p => {
			cycling = LevelScene.Make("Timer", 0, 30).AddComponent<ColorTriggerTimer>();
			oneShot = LevelScene.Make("Timer", 0, 40).AddComponent<ColorTriggerTimer>();
			// Only cycling is set to repeat; oneShot keeps the component's default and is expected
			// to fire once.
			cycling.OneShot = false;
			foreach (ColorTriggerTimer timer in new[] { cycling, oneShot }) {
				timer.TriggerType = ColorTrigger.ColorTriggerEnum.Green;
				timer.timerToOn = timer.timerToOff = 1f;
				timer.TriggerTargets = new[] { ColorDoor(10, timer.transform.position.y) };
			}
		});
		ParticleEmitter lamp = ((ColorTriggerTarget)cycling.TriggerTargets[0]).Particle.GetComponent<ParticleEmitter>();
		// One frame is enough for the targets to take the Green colour.
		Engine.Frame();
		Assert.Equal("Green", ((ColorTriggerTarget)oneShot.TriggerTargets[0]).MySprite.CurrentAnim);
		// With 1 s for each timer, the states at 1.5, 2.5 and 3.5 s fit switching at 1, 2 and 3 s:
		// both on, both off, then only the cycling timer on.
		Engine.Run(1.5f);
		Assert.True(cycling.IsOn && oneShot.IsOn && lamp.emit);
		Engine.Run(1f);
		Assert.False(cycling.IsOn || oneShot.IsOn || lamp.emit);
		Engine.Run(1f);
		Assert.True(cycling.IsOn && lamp.emit);
		Assert.False(oneShot.IsOn);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ScaleTriggerFiresAtItsWeightDroppingTheDoorAndStartingTheLava() {
		GameObject door = null, lava = null;
		Load(p => {
			ScaleTrigger scale = At("Scale", -30, 30).AddComponent<ScaleTrigger>();
			// Each rock weighs 2. One alone is under the 3 needed, and the second brings the total
			// to 4.
			scale.WeightNeededToActivate = 3;
			door = At("Door", -20, 30);
			lava = LevelScene.Make("Lava", -40, 20);
			LinearMovement rise = lava.AddComponent<LinearMovement>();
			// The lava starts at LavaBottom (y 20) and is not moving; once started it reaches
			// LavaTop at 25 within its 1 s TimeToFirst.
			rise.GotoFirst = LevelScene.Make("LavaTop", -40, 25);
			rise.GotoSecond = LevelScene.Make("LavaBottom", -40, 20);
			rise.TimeToFirst = rise.TimeToSecond = 1f;
			rise.DelayAtSecond = 10f;
			rise.IsMoving = false;
			rise.AudioClips = new MoveAudioClip[0];
			lava.AddComponent<MeshRenderer>();
			LavaBo scroll = lava.AddComponent<LavaBo>();
			scroll.Lava = lava;
			scroll.Layer1Speed = 100f;
			scale.TriggerTargets = new TriggerTarget[] { door.AddComponent<DoorTriggerTarget>(), lava.AddComponent<LavaTriggerTarget>() };
			// The first rock lands on the scale's top at y 31 after falling 1 unit; the second
			// drops from 40 through the Paint trigger at 36.
			Rock(-30, 32.5f, 0, 2f, true);
			Rock(-30, 40f, 0, 2f, true);
			BackgroundColorChangeTrigger paint = At("Paint", -30, 36, 2f, true).AddComponent<BackgroundColorChangeTrigger>();
			paint.MyLevelInitializer = SceneHelper.Find<LevelInitializer>();
			paint.NewColor = Color.red;
		});
		Engine.Run(0.9f);
		// Rocks on the scale are removed from the scene: one is gone by 0.9 s, with the door still
		// solid.
		Assert.Equal(1, Count("Rock"));
		Assert.NotNull(door.collider);
		Engine.Run(0.9f);
		Assert.Equal(0, Count("Rock"));
		// After the second rock, the door loses its collider and the paint trigger has turned the
		// camera background red.
		Assert.Null(door.collider);
		Assert.Equal(Color.red, Camera.main.backgroundColor);
		Engine.Run(1f);
		Assert.Equal(25f, lava.transform.position.y, 2);
		// At a layer speed of 100, the texture offset passes 2 within a second.
		Assert.True(lava.renderer.material.mainTextureOffset.x > 2f);
		Assert.Empty(Engine.Errors);
	}

	// Spawners.
	[Fact]
	public void SpawnerLaunchesItsPooledObjectsWithItsForceUntilNumToSpawn() {
		ObjectSpawnerTriggerTarget spawner = null;
		Load(p => {
			spawner = Spawner<ObjectSpawnerTriggerTarget>(0, 40, RollerPrefab(), 3, 2, 1f, 1f);
			// An impulse of (5, 0) on a mass-1 body changes its velocity by 5/1 = 5, as the check
			// at 1.1 s expects.
			spawner.ForceVector = new Vector2(5, 0);
			spawner.ForceType = ForceMode.Impulse;
		});
		GameObject[] pool = spawner.objectPool;
		// All 3 pool objects are built at load, carrying the prefab's name and component, before
		// anything launches.
		Assert.Equal(3, Array.FindAll(pool, o => o.name == "Roller" && o.GetComponent<RollerCollectable>()).Length);
		Engine.Run(0.9f);
		// Nothing is out before the 1 s initial delay; one object is out just after it.
		Assert.Equal(0, Active(pool));
		Engine.Run(0.2f);
		Assert.Equal(1, Active(pool));
		Assert.Equal(5f, pool[0].rigidbody.velocity.x, 3);
		Engine.Run(3f);
		// By 4.1 s only 2 of the 3 pooled objects are out, matching NumToSpawn.
		Assert.Equal(2, Active(pool));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ASpawnedRollerThatExplodesGoesBackToThePoolAndIsLaunchedAgain() {
		ObjectSpawnerTriggerTarget spawner = null;
		Load(p => {
			spawner = Spawner<ObjectSpawnerTriggerTarget>(0, 40, RollerPrefab(), 1, 3, 0.5f, 1f);
			spawner.ForceVector = new Vector2(5, 0);
			spawner.ForceType = ForceMode.Impulse;
			spawner.ShouldUseCustomSpawnLocation = true;
			spawner.CustomSpawnPos = LevelScene.Make("SpawnPos", 0, 44).transform;
			// Launched at 0.5 s with speed 5 from x 0, the roller's edge meets the spikes' face at
			// x 2 after 1.5 units, about 0.3 s later.
			At("Spikes", 3, 44).AddComponent<Spikes>();
		});
		GameObject roller = spawner.objectPool[0];
		Engine.Run(1.2f);
		// By 1.2 s it has exploded and is back in the pool as inactive.
		Assert.False(roller.active);
		Assert.Equal(1, Count("Explosion(Clone)"));
		Engine.Run(0.5f);
		// The next launch, one rate later at 1.5 s, reuses the same object from the custom spawn
		// point at y 44.
		Assert.True(roller.active);
		Assert.Equal(44f, roller.transform.position.y);
		Assert.InRange(roller.transform.position.x, 0f, 1.5f);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void OnPathSpawnerCarriesMenuPlayersAlongItsSplineAndTakesThemBack() {
		ObjectSpawnerOnPathTriggerTarget spawner = null;
		Load(p => {
			GameObject prefab = Engine.Prefab("MenuPlayer");
			prefab.AddComponent<MenuPlayer>();
			// One pooled walker, first out at 0.5 s and again every 3 s. Each trip lasts AnimTime
			// 2 s over the points at x 0, 10 and 20.
			spawner = Spawner<ObjectSpawnerOnPathTriggerTarget>(0, 40, prefab, 1, 0, 0.5f, 3f);
			spawner.ObjectsToSpawnAreKinematic = true;
			spawner.AnimTime = 2f;
			spawner.SplineControlPoints = new[] { LevelScene.Make("P0", 0, 40).transform, LevelScene.Make("P1", 10, 40).transform, LevelScene.Make("P2", 20, 40).transform };
		});
		GameObject walker = spawner.objectPool[0];
		Engine.Run(1.5f);
		Assert.True(walker.active);
		// At 1.5 s it is halfway through its 2 s trip, near the middle point at x 10.
		Assert.InRange(walker.transform.position.x, 9f, 11f);
		Engine.Run(1.5f);
		// The trip ended at 2.5 s, so at 3 s the walker is back in the pool.
		Assert.False(walker.active);
		Engine.Run(0.6f);
		Assert.True(walker.active);
		// Relaunched at 3.5 s, it is only 0.1 s in and still near the start.
		Assert.InRange(walker.transform.position.x, 0f, 2f);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ColorSpawnerTakesItsSwitchColourAndStartsWithIt() {
		ColorObjectSpawnerTriggerTarget spawner = null;
		ColorTrigger trigger = null;
		Load(p => {
			spawner = Spawner<ColorObjectSpawnerTriggerTarget>(10, 40, RollerPrefab(), 1, 1, 0.5f, 1f);
			// Inactive at start, so only the switch set on in the callback can start it.
			spawner.IsActiveAtStart = false;
			spawner.Particle = Particles("Lamp", spawner.gameObject);
			spawner.MySprite = LevelScene.Sprite(spawner.Particle);
			trigger = Switch(0, 40, spawner);
			trigger.TriggerType = ColorTrigger.ColorTriggerEnum.Blue;
			trigger.IsOn = true;
		});
		Engine.Run(1f);
		// After 1 s the spawner shows the switch's Blue, shares its colour animation, emits, and
		// has launched its one object (first delay 0.5 s).
		Assert.Equal("Blue", spawner.MySprite.CurrentAnim);
		Assert.Same(trigger.MyParticle.GetComponent<ParticleAnimator>().colorAnimation, spawner.Particle.GetComponent<ParticleAnimator>().colorAnimation);
		Assert.True(spawner.Particle.GetComponent<ParticleEmitter>().emit);
		Assert.True(spawner.objectPool[0].active);
		Assert.Empty(Engine.Errors);
	}

	// Turrets.
	[Fact]
	public void TurretTurnsToThePlayerInRangeAndShootsHisShieldOff() {
		Turret turret = null;
		Player player = SceneHelper.Spawned(p => {
			turret = Turret(6, 20, 30);
			turret.ShootAngle = 5f;
			turret.transform.rotation = Quaternion.Euler(0, 0, 180);
		});
		// Reads the turret's private projectiles array; with AvaliableProjectiles at 1 it holds
		// the single shot.
		Projectile shot = SceneHelper.Get<Projectile[]>(turret, "projectiles")[0];
		Assert.True(player.HasShield && shot.IsAvaliable());
		// A short press of up moves the player; then up to 5 s are given for the turret to hit.
		Input.SetKey(KeyCode.UpArrow, true);
		Engine.Run(0.2f);
		Input.SetKey(KeyCode.UpArrow, false);
		Assert.True(SceneHelper.RunUntil(() => !player.HasShield, 5f));
		Vector3 at = turret.transform.position;
		// Within 10° means the muzzle, which lies off the turret's centre, is turned toward the
		// player.
		Assert.True(Vector3.Angle(turret.muzzle.transform.position - at, player.transform.position - at) < 10f);
		// After the hit the shot is available again and its explosion particles are playing.
		Assert.True(shot.IsAvaliable() && shot.ParticleExplosion.isPlaying);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ProjectileBouncesBreaksDestroysTurretsAndExplodesOnTheRest() {
		Turret gun = null, target = null;
		IceWall wall = null;
		Rigidbody shard = null;
		SceneHelper.Spawned(p => {
			gun = Turret(100, 50, 0);
			gun.AvaliableProjectiles = 4;
			// Each row is 10 units higher. There is a Bounce rotated 90° at y 60, an ice wall at
			// 70 with a Breakable shard just behind it, a body-mounted target turret at 80 and a
			// plain wall at 90.
			At("Bounce", 104, 60).AddComponent<Bounce>().transform.rotation = Quaternion.Euler(0, 0, 90);
			wall = Ice(104, 70);
			shard = Move(At("Shard", 105, 72, 1f), 1f, 0);
			shard.gameObject.layer = LayerMask.NameToLayer("Breakable");
			target = Turret(104, 80, 0);
			At("Wall", 104, 90);
		});
		Projectile[] shots = SceneHelper.Get<Projectile[]>(gun, "projectiles");
		for (int a = 0; a < 4; a++) {
			// The four shots are placed by hand at x 100 on those rows and sent right at speed 20.
			// A 2-unit box at x 104 is reached after about 2.5 units, roughly 0.125 s.
			shots[a].ActivateAndRelocate(LevelScene.Make("From", 100, 60 + 10 * a).transform, Vector2.right);
			shots[a].SetProjectileSpeedAndOrientation(20f, Vector2.right, Quaternion.identity);
		}
		Engine.Run(0.5f);
		// The bounced shot is flying back left past x 100 and is still in play.
		Assert.True(shots[0].transform.position.x < 100 && !shots[0].IsAvaliable());
		Assert.Equal(LayerMask.NameToLayer("NoCollision"), wall.topCo.layer);
		// The ice wall breaks, and the shard behind it is pushed up and to the right.
		Assert.True(shard.velocity.x > 0 && shard.velocity.y > 0);
		// The target turret is destroyed; the other three shots ended their flight and are
		// available again.
		Assert.True(target == null);
		Assert.True(shots[1].IsAvaliable() && shots[2].IsAvaliable() && shots[3].IsAvaliable());
		Assert.Empty(Engine.Errors);
	}

	// Objects and breaking.
	[Fact]
	public void RollerBreaksAnIceWallAndExplodesOnAnotherRoller() {
		RollerCollectable roller = null, other = null;
		IceWall wall = null;
		Load(p => {
			// A roller at speed 10 closes the 3.5 units to the ice face in about 0.35 s, then goes
			// on to the resting roller at x 10.
			roller = Roller(0, -30, 10);
			wall = Ice(5, -30);
			other = Roller(10, -30, 0);
		});
		Engine.Run(0.45f);
		// The wall's lower point drops to NoCollision, and both sides play their damage sounds.
		Assert.Equal(LayerMask.NameToLayer("NoCollision"), wall.butCo.layer);
		Assert.Equal("TakeDamage", Sound(wall));
		Assert.Equal("DoDamage", Sound(roller));
		Engine.Run(0.6f);
		// Meeting the second roller explodes both: there are two explosions and both renderers are
		// off.
		Assert.Equal(2, Count("Explosion(Clone)"));
		Assert.False(roller.renderer.enabled || other.renderer.enabled);
		Engine.Run(3f);
		// A few seconds later both objects are destroyed, which Unity's == null reports.
		Assert.True(roller == null && other == null);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void IceWallIgnoresAWeakHit() {
		IceWall soft = null, hard = null;
		Load(p => {
			soft = Ice(5, -40);
			// The rocks start 0.2 from the walls. At speed 0.5 the hit neither breaks the wall nor
			// plays a sound; at 3 it breaks the wall.
			Rock(3.3f, -40, 0.5f);
			hard = Ice(5, -50);
			Rock(3.3f, -50, 3f);
		});
		Engine.Run(1f);
		// Layer 0 is the default layer the top point started on.
		Assert.Equal(0, soft.topCo.layer);
		Assert.Null(Sound(soft));
		Assert.Equal(LayerMask.NameToLayer("NoCollision"), hard.topCo.layer);
	}

	[Fact]
	public void CollisionSoundsKeepTheirMinimumsAndTheHatchDragsForAllButThePlayer() {
		Rock rock = null;
		RollerCollectable slow = null;
		Hatch hatch = null, passed = null;
		Player player = SceneHelper.Spawned(p => {
			At("Stone", 2, -60);
			// Each rock or roller starts with its edge at x 1, touching the stone or hatch face,
			// so the collisions happen while the player spawns.
			rock = Rock(0.5f, -60, 1f);
			At("Stone", 2, -70);
			slow = Roller(0.5f, -70, 2f);
			hatch = At("Hatch", 2, -80).AddComponent<Hatch>();
			Rock(0.5f, -80, 1f);
			passed = At("Hatch", 4, 0).AddComponent<Hatch>();
			LevelScene.Audio(hatch.gameObject);
			LevelScene.Audio(passed.gameObject);
		});
		Assert.Equal("DoDamage", Sound(rock));
		// The rock at speed 1 sounds DoDamage, the roller at 2 sounds nothing, and the hatch hit
		// by a rock plays Drag.
		Assert.Null(Sound(slow));
		Assert.Equal("Drag", Sound(hatch));
		Input.SetKey(KeyCode.RightArrow, true);
		Engine.Run(0.8f);
		Assert.True(player.transform.position.x > 4f);
		// The player flew past the hatch at x 4 without it playing anything.
		Assert.Null(Sound(passed));
		Assert.Empty(Engine.Errors);
	}

	[Theory, InlineData(true), InlineData(false)]
	public void DestroyersTakeOnlyTheObjectsTheyList(bool oneShot) {
		RollerCollectable roller = null;
		Rock rock = null;
		Beetle beetle = null;
		GameObject door = null;
		Load(p => {
			ObjectDestroyerLava lava = At("Lava", 3, -90, 4f, true).AddComponent<ObjectDestroyerLava>();
			// The lava lists only a Roller prefab, so the roller is hit and hidden while the rock
			// beside it survives.
			lava.Affectables = new[] { Engine.Prefab("Roller") };
			lava.lavaHit = Engine.Prefab("LavaHit");
			roller = Roller(0, -91, 4f);
			rock = Rock(0, -89, 4f);
			ObjectDestroyerTrigger pit = At("Pit", 3, -100, 4f, true).AddComponent<ObjectDestroyerTrigger>();
			// The pit lists only a Beetle prefab; taking the beetle fires its door target under
			// both OneShot settings.
			pit.Affectables = new[] { Engine.Prefab("Beetle") };
			pit.OneShot = oneShot;
			door = At("Door", 20, -100);
			pit.TriggerTargets = new TriggerTarget[] { door.AddComponent<DoorTriggerTarget>() };
			GameObject bug = At("Beetle", 0, -100);
			Move(bug, 1f, 4f);
			beetle = bug.AddComponent<Beetle>();
		});
		Engine.Run(1f);
		// One LavaHit effect is spawned for the one listed object.
		Assert.Equal(1, Count("LavaHit(Clone)"));
		Assert.False(roller.renderer.enabled);
		Assert.True(rock != null);
		Assert.True(beetle == null);
		Assert.Null(door.collider);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ColliderIgnorerLetsARollerThroughItsSpikesAndJointsJoinByType() {
		RollerCollectable roller = null;
		Rock rock = null;
		Load(p => {
			GameObject ignored = At("Spikes", 2, -110);
			ignored.AddComponent<Spikes>();
			roller = Roller(0, -110, 5f);
			// The roller ignores the first spikes at x 2 but not the second ones at x 6.
			roller.gameObject.AddComponent<ColliderIgnorer>().CollidersToIgnore = new[] { ignored.collider };
			At("Spikes", 6, -110).AddComponent<Spikes>();
			rock = Rock(0, -120, 0);
		});
		Engine.Run(0.6f);
		// At 0.6 s it is about at x 3, past the ignored spikes. By 1.2 s it has reached the second
		// spikes, whose face at x 5 it meets at about 0.9 s.
		Assert.True(roller.renderer.enabled);
		Engine.Run(0.6f);
		Assert.False(roller.renderer.enabled);
		// A ConfigurableRock joint connects to the roller's body and anchors one unit up.
		ConfigurableJoint joint = JointController.CreateAndSetValuesOfJoint(rock.gameObject, roller.gameObject, GameEnums.JointTypeEnum.ConfigurableRock);
		Assert.Same(roller.rigidbody, joint.connectedBody);
		Assert.Equal(new Vector3(0, 1, 0), joint.anchor);
		// A ConfigurableRoller spring joint is given a maxDistance of 3.
		SpringJoint spring = JointController.CreateAndSetValuesOfSpringJoint(rock.gameObject, roller.gameObject, GameEnums.JointTypeEnum.ConfigurableRoller);
		Assert.Equal(3f, spring.maxDistance);
	}
}
