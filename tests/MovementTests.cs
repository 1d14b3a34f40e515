/*
 * Checks the moving parts of a level: a platform travelling between two points, rotating objects,
 * beetles that follow the player, and wind areas that push the player and carry rollers. Helper
 * factories build beetles and wind areas on top of LevelObjectTests' builders, and the tests
 * advance time with Engine.Run or Engine.Frame, then check positions, rotations, velocities,
 * constant forces and the last sound played.
 */
using UnityEngine;
using Xunit;

public class MovementTests {

	/// <summary>
	/// The clip name is what the tests compare against the platform's last played sound.
	/// </summary>
	static MoveAudioClip Clip(MoveAudioClip.AudioEnum at, string name) {
		return new MoveAudioClip { isActive = true, Audio = at, myAudioClip = new AudioClip(name, 0.1f) };
	}

	/// <summary>
	/// stops chooses whether the beetle halts when the player leaves the range trigger added as its
	/// child.
	/// </summary>
	static Beetle Beetle(float x, float y, bool stops) {
		GameObject go = LevelObjectTests.At("Beetle", x, y);
		LevelObjectTests.Move(go, 1f, 0);
		FollowingMovement follow = go.AddComponent<FollowingMovement>();
		follow.Speed = 0.1f;
		follow.WillStopWhenOutOfRange = stops;
		Beetle beetle = go.AddComponent<Beetle>();
		beetle.isFollowing = true;
		LevelObjectTests.At("Range", x, y, 40f, true, go.transform).AddComponent<EnemyObjectRangeRangeCollision>();
		return beetle;
	}

	// A wind area around (x, y) blowing along three points in direction (dx, dy).
	static WindArea Wind(float x, float y, float dx, float dy) {
		WindArea wind = LevelObjectTests.At("Wind", x, y, 10f, true).AddComponent<WindArea>();
		wind.WindPower = 100f;
		wind.SplineControlPoints = new Transform[3];
		for (int a = 0; a < 3; a++) {
			// Points sit at offsets -5, 0 and +5 times the direction, so Wind(20, 0, 0, 1) places
			// them at (20, -5), (20, 0) and (20, 5).
			wind.SplineControlPoints[a] = LevelScene.Make("WindPoint", x + (a - 1) * 5 * dx, y + (a - 1) * 5 * dy).transform;
		}
		return wind;
	}

	// Moving things.
	[Fact]
	public void PlatformMovesBetweenItsPointsWithItsDelaysSoundsAndNotice() {
		LinearMovement platform = null;
		ParticleEmitter notice = null;
		LevelObjectTests.Load(p => {
			// The platform starts at y 50, which is Second's position.
			GameObject go = LevelScene.Make("Platform", 0, 50);
			LevelScene.Audio(go);
			platform = go.AddComponent<LinearMovement>();
			platform.GotoFirst = LevelScene.Make("First", 0, 60);
			platform.GotoSecond = LevelScene.Make("Second", 0, 50);
			platform.TimeToFirst = platform.TimeToSecond = 1f;
			platform.DelayAtFirst = 1.5f;
			platform.DelayAtSecond = 0.5f;
			platform.GiveMoveNotice = true;
			platform.NoticeEmitter = notice = go.AddComponent<ParticleEmitter>();
			platform.AudioClips = new[] { Clip(MoveAudioClip.AudioEnum.AudioAtPos1, "AtFirst"), Clip(MoveAudioClip.AudioEnum.AudioAtPos2, "AtSecond"), Clip(MoveAudioClip.AudioEnum.AudioNotice, "Notice") };
		});
		// Timeline: at 0.3 s it has sounded AtSecond; at 1.3 s it is still at 50 with the notice
		// sounded, one particle emitted and emission off; at 2.7 s it is at First (60); at 4.2 s
		// it is back at 50.
		Engine.Run(0.3f);
		Assert.Equal("AtSecond", LevelObjectTests.Sound(platform));
		Engine.Run(1f);
		Assert.Equal(50f, platform.transform.position.y, 3);
		Assert.Equal("Notice", LevelObjectTests.Sound(platform));
		Assert.Equal(1, notice.particleCount);
		Assert.False(notice.emit);
		Engine.Run(1.4f);
		Assert.Equal(60f, platform.transform.position.y, 3);
		Assert.Equal("AtFirst", LevelObjectTests.Sound(platform));
		Engine.Run(1.5f);
		Assert.Equal(50f, platform.transform.position.y, 3);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void CircularMovementTurnsByItsAngleOrKeepsLooping() {
		GameObject parent = null, looping = null;
		LevelObjectTests.Load(p => {
			parent = LevelScene.Make("Wheel", 0, 50);
			// With RotatesAroundSelf false the turn shows on the parent Wheel, which ends at 270
			// degrees and is still there a second later.
			CircularMovement byAngle = LevelScene.Make("Spoke", 0, 52, parent.transform).AddComponent<CircularMovement>();
			byAngle.RotatesAroundSelf = false;
			byAngle.movingClockwise = false;
			byAngle.RotateAngleZ = 90f;
			byAngle.Time = 1f;
			looping = LevelScene.Make("Saw", 10, 50);
			CircularMovement loop = looping.AddComponent<CircularMovement>();
			loop.LoopType = iTween.LoopType.loop;
			// Looping at 90 degrees a second: 1.5 s gives 135 degrees and 2.5 s gives 225.
			loop.Time = 4f;
		});
		Engine.Run(1.5f);
		Assert.Equal(270f, parent.transform.rotation.eulerAngles.z, 1);
		Assert.Equal(135f, looping.transform.rotation.eulerAngles.z, 0);
		Engine.Run(1f);
		Assert.Equal(270f, parent.transform.rotation.eulerAngles.z, 1);
		Assert.Equal(225f, looping.transform.rotation.eulerAngles.z, 0);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FollowingBeetleChasesThePlayerInRangeAndStopsOutOfRange() {
		Beetle stopping = null, chasing = null;
		Player player = SceneHelper.Spawned(p => {
			stopping = Beetle(12, 12, true);
			chasing = Beetle(-12, 12, false);
		});
		// The beetle at (12, 12) heads down and left toward the player, and the one at (-12, 12)
		// heads right.
		Vector3 velocity = stopping.rigidbody.velocity;
		Assert.True(velocity.x < 0 && velocity.y < 0);
		Assert.True(chasing.rigidbody.velocity.x > 0);
		// Moving the player 100 units down takes him out of both beetles' range.
		player.transform.position = new Vector3(0, -100, 0);
		Engine.Frame();
		velocity = stopping.rigidbody.velocity;
		float speed = chasing.rigidbody.velocity.magnitude;
		Engine.Run(0.5f);
		// The stopping beetle's velocity is left unchanged, while the chasing one keeps speeding
		// up.
		Assert.Equal(velocity, stopping.rigidbody.velocity);
		Assert.True(chasing.rigidbody.velocity.magnitude > speed);
		Assert.Empty(Engine.Errors);
	}

	// Wind.
	[Fact]
	public void WindPushesThePlayerAlongItsPathUntilHeLeaves() {
		// Wind rising along x 20; the player walks right into it.
		Player player = SceneHelper.Spawned(p => Wind(20, 0, 0, 1));
		Input.SetKey(KeyCode.RightArrow, true);
		Assert.True(SceneHelper.RunUntil(() => player.constantForce.force != Vector3.zero, 10f));
		Engine.Run(0.2f);
		// The force equals WindPower (100) along the wind's upward direction.
		LevelObjectTests.Near(new Vector3(0, 100, 0), player.constantForce.force);
		Assert.StartsWith("Wind", player.SnailPackedSprite.CurrentAnim);
		Assert.True(player.rigidbody.velocity.y > 0);
		Assert.True(SceneHelper.RunUntil(() => player.constantForce.force == Vector3.zero, 10f));
		// When the force drops to zero, the player is past x 24 or above y 4.
		Assert.True(player.transform.position.x > 24 || player.transform.position.y > 4);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void WindTakesTheLimitedAxisFromThePlayerAndCarriesRollers() {
		WindArea wind = null;
		RollerCollectable roller = null;
		Player player = SceneHelper.Spawned(p => {
			wind = Wind(20, 0, 1, 0);
			// LimitPlayerOnY takes away the player's own vertical control while in the wind.
			wind.LimitPlayerOnY = true;
			roller = LevelObjectTests.Roller(20, 4, 0);
			roller.rigidbody.mass = 200f;
		});
		// Inside the wind the roller's mass of 200 is replaced by 1000 and it gets WindPower along
		// +x.
		Assert.Equal(1000f, roller.rigidbody.mass);
		Assert.Equal(new Vector3(100, 0, 0), roller.constantForce.force);
		Input.SetKey(KeyCode.RightArrow, true);
		Assert.True(SceneHelper.RunUntil(() => player.constantForce.force != Vector3.zero, 10f));
		Input.SetKey(KeyCode.RightArrow, false);
		Input.SetKey(KeyCode.UpArrow, true);
		Engine.Run(0.3f);
		// Pressing up does nothing while the wind limits the Y axis; once the player leaves, the
		// same key gives upward velocity.
		Assert.Equal(0f, player.rigidbody.velocity.y);
		Assert.True(SceneHelper.RunUntil(() => player.constantForce.force == Vector3.zero, 10f));
		Engine.Run(0.3f);
		Assert.True(player.rigidbody.velocity.y > 0);
		// Moving the roller out of the wind removes its constant force and restores its mass of
		// 200.
		roller.transform.position = new Vector3(20, 40, 0);
		Engine.Frame();
		Assert.Null(roller.constantForce);
		Assert.Equal(200f, roller.rigidbody.mass);
		Assert.Empty(Engine.Errors);
	}
}
