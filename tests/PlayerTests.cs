/*
 * Covers the player's life in a level: level start and painting, persistent controllers across
 * reloads, camera zoom, collecting stars, magnets, hits, deaths, respawns and checkpoints. The
 * helpers find objects by x position, build enemies parked at y 100, and strike by moving an enemy
 * onto the player for one frame. Achievements and the hit count are read from
 * GameStateController.myGameState, which the tests also preload, for example 48 stars or 8 hits,
 * so a single action crosses a threshold.
 */
using System;
using UnityEngine;
using Xunit;

public class PlayerTests {

	static bool near(Vector3 a, Vector3 b) {
		// Positions count as equal within 0.01 units.
		return Vector3.Distance(a, b) < 0.01f;
	}

	static int layer(GameEnums.LayerEnum name) {
		return LayerMask.NameToLayer(name.ToString());
	}

	/// <summary>The scene's T standing at x.</summary>
	static T At<T>(float x) where T : Component {
		foreach (T t in UnityEngine.Object.FindObjectsOfType(typeof(T))) {
			if (Mathf.Abs(t.transform.position.x - x) < 0.5f) {
				return t;
			}
		}
		return null;
	}

	/// <summary>An enemy of that kind, waiting out of the way (built in the scene builder).</summary>
	static GameObject enemy(Type kind) {
		GameObject go = LevelScene.Make(kind.Name, 0, 100);
		go.layer = layer(GameEnums.LayerEnum.EnemyObjects);
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(2, 2, 2);
		// A projectile is a trigger with particle systems and an explosion prefab; every other
		// kind is a solid 2×2×2 box with the kind's component added by type.
		box.isTrigger = kind == typeof(Projectile);
		if (box.isTrigger) {
			go.AddComponent<ParticleSystem>();
			go.AddComponent<Projectile>().ParticleExplosion = Engine.Prefab("Explosion").AddComponent<ParticleSystem>();
		} else {
			go.AddComponent(kind);
		}
		return go;
	}

	/// <summary>The enemy moves into the player for a frame and away again.</summary>
	static void strike(GameObject enemy, Player player) {
		// Places the enemy 1.5 units right of the player, inside the 2-unit box, then sends it
		// back to (0, 100, 0), so each strike is a new contact.
		enemy.transform.position = player.transform.position + new Vector3(1.5f, 0, 0);
		Engine.Frame();
		enemy.transform.position = new Vector3(0, 100, 0);
		Engine.Frame();
	}

	static bool achieved(Achievement.AchievementNameEnum name) {
		return GameStateController.myGameState.GetAchievementState(name).IsCompleted;
	}

	[Fact]
	public void LevelStartRegistersPaintsSpawnsFromTheStartCheckpointAndFadesInTheMusic() {
		SceneHelper.Fresh();
		Player player = SceneHelper.Level();
		Engine.Frame();
		SpawnController spawn = SpawnController.ThisSpawnController;
		Assert.NotNull(spawn.LevelContainerObject);
		Assert.Same(player, spawn.PlayerObject);
		// Start: camera painted (0.2, 0.3, 0.5), player at the start checkpoint's spawn point (-5,
		// 0, 0) and music playing at under 0.1 volume; after 3 s the player is at the origin with
		// a shield and the music is at full volume.
		Assert.Equal(new Color(0.2f, 0.3f, 0.5f), player.myCamera.backgroundColor);
		Assert.True(near(new Vector3(-5, 0, 0), player.transform.position));
		AudioSource music = spawn.AudioControllerObject.audio;
		Assert.Equal("MainTheme", music.clip.name);
		Assert.True(music.isPlaying && music.volume < 0.1f);
		Engine.Run(3f);
		Assert.True(near(Vector3.zero, player.transform.position));
		Assert.True(player.HasShield);
		Assert.Equal("ShieldSpawn", player.ShieldPackedSprite.CurrentAnim);
		Assert.Equal(1f, music.volume, 3);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void OverRideWithEnumPaintsTheEnumColourNotLevelColor() {
		Color[] painted = new Color[2];
		LevelInitializer.ColorEnum[] colours = { LevelInitializer.ColorEnum.Red, LevelInitializer.ColorEnum.Green };
		for (int a = 0; a < 2; a++) {
			// Each pass starts fresh so the second colour is applied to a new level, not layered
			// on the first.
			SceneHelper.Fresh();
			Color unpainted = Color.clear;
			Player player = SceneHelper.Level("Level_s01e01", p => {
				LevelInitializer initializer = SceneHelper.Find<LevelInitializer>();
				initializer.OverRideWithEnum = true;
				initializer.NewColorEnum = colours[a];
				// Read in the builder, before the initializer has painted.
				unpainted = p.myCamera.backgroundColor;
			});
			Engine.Frame();
			painted[a] = player.myCamera.backgroundColor;
			Assert.NotEqual(unpainted, painted[a]);
			Assert.NotEqual(SceneHelper.Find<LevelInitializer>().LevelColor, painted[a]);
		}
		Assert.NotEqual(painted[0], painted[1]);
		Assert.Empty(Engine.Errors);
	}

	// A scene with nothing that makes the spawn controller: the initializer makes it, and the
	// background controller it brings, before painting.
	[Fact]
	public void ALevelInitializerMakesTheSpawnControllerBeforePainting() {
		SceneHelper.Fresh();
		GameObject persistent = (GameObject)Resources.Load("PersistentController");
		// The persistent prefab gets a BackgroundController with a camera; the level holds only a
		// red initializer, and after one frame the background camera is red.
		persistent.AddComponent<BackgroundController>().BackgroundCamera = persistent.AddComponent<Camera>();
		Engine.RegisterScene("Level_s01e01", () => LevelScene.Make("LevelInitializer", 0, 0).AddComponent<LevelInitializer>().LevelColor = Color.red);
		Application.LoadLevel("Level_s01e01");
		Engine.Frame();
		Assert.Equal(Color.red, SceneHelper.Find<BackgroundController>().BackgroundCamera.backgroundColor);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LoadingALevelAgainKeepsOnePersistentSetAndRegistersTheNewLevel() {
		// Loads a level on top of an already spawned one, so the persistent controllers must not
		// be duplicated and the new player must be registered.
		SceneHelper.Spawned();
		Player player = SceneHelper.Level();
		Engine.Run(3f);
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(SpawnController)));
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(AudioController)));
		Assert.Same(player, SpawnController.ThisSpawnController.PlayerObject);
		Assert.Same(SceneHelper.Find<ScoreController>(), SpawnController.ThisSpawnController.ScoreControllerObject);
		Assert.True(player.HasShield);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CameraZoomFollowsSpeedBetween17And20() {
		Player player = SceneHelper.Spawned();
		Assert.Equal(17f, player.myCamera.orthographicSize, 3);
		Input.SetKey(KeyCode.LeftArrow, true);
		float most = 0;
		for (int a = 0; a < 200; a++) {
			Engine.Frame();
			most = Mathf.Max(most, player.myCamera.orthographicSize);
		}
		// Holding left for 200 frames lifts the zoom from 17 to a peak between 19.5 and 20.
		Assert.InRange(most, 19.5f, 20f);
	}

	[Theory]
	[InlineData(RuntimePlatform.OSXEditor, 10f, 17f)]
	[InlineData(RuntimePlatform.IPhonePlayer, 15f, 25f)]
	public void ACameraZoneSetsItsZoomWhileInsideFiveMoreOnIpad(RuntimePlatform platform, float inside, float outside) {
		SceneHelper.Fresh();
		Application.platform = platform;
		// The player ends inside the 8-unit zone at the origin; ZoomValue 10 gives 10 in the
		// editor and 15 on iPhone, while outside the zone it is 17 and 25.
		Player player = SceneHelper.Level("Level_s01e01", p => LevelScene.Box<CameraZoomTrigger>(LevelScene.Make("Zone", 0, 0), 8f, true).ZoomValue = 10);
		Engine.Run(12f);
		Assert.Equal(inside, player.myCamera.orthographicSize, 1);
		player.transform.position = new Vector3(-20, 0, 0);
		Engine.Run(10f);
		Assert.Equal(outside, player.myCamera.orthographicSize, 1);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StarsAreCountedSoundedHiddenAndGoneAndTheFiftiethCompletesYouAreWhatYouEat() {
		Player player = SceneHelper.Spawned();
		GuiController gui = SceneHelper.Find<GuiController>();
		GameObject star = At<ConsumableBreadcrumb>(10).gameObject;
		Assert.Equal("0 / 3", gui.GUI_Collected.Text);
		// With 48 already collected, the first star here makes 49, which is not enough, and the
		// second makes 50, which completes the achievement.
		GameStateController.myGameState.StarsCollectedCombined = 48;
		Input.SetKey(KeyCode.RightArrow, true);
		Assert.True(SceneHelper.RunUntil(() => gui.GUI_Collected.Text == "1 / 3", 3f));
		Assert.StartsWith("Collect", star.audio.clip.name);
		Assert.True(star.audio.isPlaying);
		// A collected star is hidden, loses its collider and plays a Collect sound, and it is
		// destroyed by the time the second star is counted.
		Assert.False(star.renderer.enabled);
		Assert.True(star.collider == null);
		Assert.False(achieved(Achievement.AchievementNameEnum.YouAreWhatYouEat));
		Assert.True(SceneHelper.RunUntil(() => gui.GUI_Collected.Text == "2 / 3", 2f));
		Assert.True(achieved(Achievement.AchievementNameEnum.YouAreWhatYouEat));
		Assert.True(star == null);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AMagneticPlayerPullsStarsWithin15UnitsOnly() {
		SceneHelper.Fresh();
		PlayerPrefs.SetInt(GameEnums.PlayerPrefEnum.SuperHarry.ToString(), 1);
		SceneHelper.Level("Level_s01e01", p => {
			GameObject magnet = LevelScene.Make("Magnet", 0, 0, p.transform);
			magnet.layer = layer(GameEnums.LayerEnum.PlayerTrigger);
			SphereCollider range = magnet.AddComponent<SphereCollider>();
			// The trigger reaches 20 units, yet the star at x 20 stays put, so the pull is limited
			// to 15 units, not the trigger's size.
			range.radius = 20;
			range.isTrigger = true;
		});
		Transform far = At<ConsumableBreadcrumb>(20).transform;
		Engine.Run(3f);
		Assert.Equal("1 / 3", SceneHelper.Find<GuiController>().GUI_Collected.Text);
		Assert.Equal(20f, far.position.x);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AHitTakesTheShieldThenKillsAndThePlayerRespawnsAtTheStart() {
		GameObject piston = null;
		Player player = SceneHelper.Spawned(p => piston = enemy(typeof(Piston)));
		// First hit: the shield goes, the player turns invulnerable and HitsTaken becomes 1; an
		// immediate second strike is ignored.
		strike(piston, player);
		Assert.False(player.HasShield);
		Assert.Equal("ShieldDie", player.ShieldPackedSprite.CurrentAnim);
		Assert.Equal(layer(GameEnums.LayerEnum.PlayerInvulnerable), player.gameObject.layer);
		Assert.Equal(1, GameStateController.myGameState.HitsTaken);
		strike(piston, player);
		Assert.Equal(1, GameStateController.myGameState.HitsTaken);
		Engine.Run(2f);
		Assert.Equal(layer(GameEnums.LayerEnum.Player), player.gameObject.layer);
		// Walking left for a second moves the player off his start spot before the killing blow.
		Input.SetKey(KeyCode.LeftArrow, true);
		Engine.Run(1f);
		Input.SetKey(KeyCode.LeftArrow, false);
		strike(piston, player);
		Assert.Equal("Death", player.SnailPackedSprite.CurrentAnim);
		Assert.Equal(layer(GameEnums.LayerEnum.PlayerDead), player.gameObject.layer);
		Assert.Equal(2, GameStateController.myGameState.HitsTaken);
		// 1.9 s after death the player is out beyond x -20, and within 0.2 s more he is back near
		// the start, playing Spawn 0.6 s later.
		Engine.Run(1.9f);
		Assert.True(player.transform.position.x < -20);
		Assert.True(SceneHelper.RunUntil(() => player.transform.position.x > -1, 0.2f));
		Engine.Run(0.6f);
		Assert.Equal("Spawn", player.SnailPackedSprite.CurrentAnim);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(typeof(Spikes))]
	[InlineData(typeof(Beetle))]
	[InlineData(typeof(Bumblebee))]
	[InlineData(typeof(Lava))]
	[InlineData(typeof(RollerEnemy))]
	[InlineData(typeof(Projectile))]
	public void EveryEnemyKindTakesTheShield(Type kind) {
		GameObject hitter = null;
		Player player = SceneHelper.Spawned(p => hitter = enemy(kind));
		strike(hitter, player);
		Assert.False(player.HasShield);
		Assert.Equal(1, GameStateController.myGameState.HitsTaken);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheTenthHitCompletesWatchYourSteps() {
		GameObject piston = null;
		Player player = SceneHelper.Spawned(p => piston = enemy(typeof(Piston)));
		// The strike makes 9 and the strike after the 2 s of invulnerability makes 10, which
		// completes the achievement.
		GameStateController.myGameState.HitsTaken = 8;
		strike(piston, player);
		Assert.False(achieved(Achievement.AchievementNameEnum.WatchYourSteps));
		Engine.Run(2f);
		strike(piston, player);
		Assert.True(achieved(Achievement.AchievementNameEnum.WatchYourSteps));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ACheckpointRefillsTheShieldAndBecomesTheLastOnFirstEntry() {
		Player player = SceneHelper.Spawned();
		Checkpoint checkpoint = At<Checkpoint>(45);
		Input.SetKey(KeyCode.RightArrow, true);
		// Walking right, the player loses his shield before reaching x 45, and no checkpoint is
		// registered yet.
		Assert.True(SceneHelper.RunUntil(() => !player.HasShield, 4f));
		Assert.Null(SceneHelper.Find<CheckpointController>().GetLastCheckpoint());
		// Reaching the checkpoint restores the shield and registers it as the last one, with its
		// stars, flowers and Collect sound.
		Assert.True(SceneHelper.RunUntil(() => player.HasShield, 1f));
		Assert.Same(checkpoint, SceneHelper.Find<CheckpointController>().GetLastCheckpoint());
		Assert.True(checkpoint.particleStars.enabled);
		Assert.Equal("Idle", checkpoint.Flower01.CurrentAnim);
		Assert.Equal("Idle", checkpoint.Flower02.CurrentAnim);
		Assert.Equal("Collect", checkpoint.audio.clip.name);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AfterADeathThePlayerRespawnsFromTheLastCheckpoint() {
		GameObject piston = null;
		Player player = SceneHelper.Spawned(p => piston = enemy(typeof(Piston)));
		// Standing on the checkpoint at x 45 registers it before the two killing strikes.
		player.transform.position = new Vector3(45, 0, 0);
		Engine.Frame();
		strike(piston, player);
		Engine.Run(2f);
		strike(piston, player);
		Assert.Equal("Death", player.SnailPackedSprite.CurrentAnim);
		Engine.Run(2.1f);
		// The respawn starts 5 units left of the checkpoint and moves onto it, as the level start
		// does from -5 to 0.
		Assert.True(near(new Vector3(40, 0, 0), player.transform.position));
		Engine.Run(3f);
		Assert.True(near(new Vector3(45, 0, 0), player.transform.position));
		Assert.True(player.HasShield);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AlwaysTriggerMakesACheckpointTheLastOnEveryEntry(bool always) {
		Checkpoint start = null;
		Player player = SceneHelper.Spawned(p => {
			start = SceneHelper.Find<LevelInitializer>().StartCheckpoint;
			// Makes the start checkpoint a trigger so walking back onto it counts as entering it
			// again.
			start.gameObject.AddComponent<BoxCollider>().isTrigger = true;
			start.AlwaysTrigger = always;
		});
		CheckpointController controller = SceneHelper.Find<CheckpointController>();
		Assert.Same(start, controller.GetLastCheckpoint());
		player.transform.position = new Vector3(45, 0, 0);
		Engine.Frame();
		Checkpoint later = At<Checkpoint>(45);
		Assert.Same(later, controller.GetLastCheckpoint());
		player.transform.position = Vector3.zero;
		Engine.Frame();
		// Re-entering the start makes it the last checkpoint again only when AlwaysTrigger is set;
		// otherwise the later checkpoint stays last.
		Assert.Same(always ? start : later, controller.GetLastCheckpoint());
		Assert.Empty(Engine.Errors);
	}
}
