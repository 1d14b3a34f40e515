/*
 * Exercises the game's audio components by building small levels with sound areas, sound changers,
 * a sound trigger collider and a suspend hack, then running the engine and moving the player or
 * the range. The checks read AudioSource state (enabled, isPlaying, loop, volume and clip name)
 * for an object's own source and for the music source reached through SpawnController. Volumes are
 * compared exactly with 0 and 1, so fades are expected to land on those end values, not merely
 * near them. Most tests end by asserting that the engine logged no errors.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AudioTests {

	/// <summary>
	/// The music is the AudioSource on the audio controller object held by the current
	/// SpawnController.
	/// </summary>
	static AudioSource music() {
		return SpawnController.ThisSpawnController.AudioControllerObject.audio;
	}

	/// <summary>
	/// Builds a sound area at (x, y) with a box of size 6, its own GameAudio that starts inactive,
	/// the Menu sound and 0.5 s fades in and out; a test may change the fade times afterwards.
	/// </summary>
	static SoundArea soundArea(float x, float y) {
		GameObject go = LevelScene.Make("SoundArea", x, y);
		GameAudio audio = LevelScene.Audio(go);
		audio.IsInitiallyActive = false;
		SoundArea area = LevelScene.Box<SoundArea>(go, 6f, true);
		area.myGameAudio = audio;
		area.Sound = MusicEnum.Menu;
		area.FadeInTime = area.FadeOutTime = 0.5f;
		return area;
	}

	[Fact]
	public void FlyingThroughASoundAreaFadesItsSoundInOverTheMusicAndOutAgain() {
		SoundArea area = null;
		// The area sits 5 units right of the origin, in the player's path once RightArrow is held.
		SceneHelper.Spawned(p => area = soundArea(5, 0));
		AudioSource source = area.myGameAudio.myAudioSource, music = AudioTests.music();
		// The area's source starts disabled because its GameAudio is not initially active.
		Assert.False(source.enabled);
		Assert.Equal("MainTheme", music.clip.name);
		Input.SetKey(KeyCode.RightArrow, true);
		// Inside the area, its source should reach full volume while the music reaches silence,
		// both within 5 s.
		Assert.True(SceneHelper.RunUntil(() => source.isPlaying && source.volume == 1 && music.volume == 0, 5f));
		Assert.Equal("Menu", source.clip.name);
		// Disabling is awaited as the player flies on past the area; by then the area is silent
		// and the music is back at full volume.
		Assert.True(SceneHelper.RunUntil(() => !source.enabled, 5f));
		Assert.Equal(0, source.volume);
		Assert.Equal(1, music.volume);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ASoundAreaDisablesItsSourceOnlyAtSilence() {
		SoundArea area = null;
		// The area is placed 50 units up, away from the player's start, so only the direct
		// position changes below move the player in and out.
		Player player = SceneHelper.Spawned(p => area = soundArea(0, 50));
		area.FadeInTime = area.FadeOutTime = 1.5f;
		AudioSource source = area.myGameAudio.myAudioSource;
		// Positions are set directly instead of by input, so each stay lasts exactly the engine
		// time that is run.
		player.transform.position = new Vector3(0, 50, 0);
		Engine.Run(2f);
		// Leaving for 0.2 s starts the 1.5 s fade-out but cannot finish it, so the source must
		// stay enabled and return to full volume when the player comes back.
		player.transform.position = Vector3.zero;
		Engine.Run(0.2f);
		player.transform.position = new Vector3(0, 50, 0);
		Engine.Run(2f);
		Assert.True(source.enabled && source.isPlaying);
		Assert.Equal(1, source.volume);
		// A 2 s stay outside outlasts the 1.5 s fade-out, so the volume reaches silence and only
		// then is the source disabled.
		player.transform.position = Vector3.zero;
		Engine.Run(2f);
		Assert.False(source.enabled);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GameAudioPlaysOverItselfOnlyWhenAsked() {
		SceneHelper.Spawned();
		// Uses the GUI's GameAudio, whose single source the assertions below follow.
		GameAudio audio = SceneHelper.Find<GuiController>().MyGameAudio;
		AudioSource source = audio.myAudioSource;
		// With the last argument false, a call does not replace a clip already set: the TakeDamage
		// and Loop calls after Collect leave Collect in place with loop off.
		audio.PlayAudio(GameAudio.soundTypeEnum.Collect, false, false, Vector3.zero, false);
		audio.PlayAudio(GameAudio.soundTypeEnum.TakeDamage, false, false, Vector3.zero, false);
		audio.PlayAudio(GameAudio.soundTypeEnum.Loop, true, false, Vector3.zero, false);
		Assert.Equal("Collect", source.clip.name);
		Assert.False(source.loop);
		// With the last argument true the call replaces the clip; with the second argument also
		// true, as for Loop below, looping is turned on.
		audio.PlayAudio(GameAudio.soundTypeEnum.TakeDamage, false, false, Vector3.zero, true);
		Assert.Equal("TakeDamage", source.clip.name);
		audio.PlayAudio(GameAudio.soundTypeEnum.Loop, true, false, Vector3.zero, true);
		Assert.True(source.isPlaying && source.loop);
		Assert.Equal("Loop", source.clip.name);
		// The third argument true plays DoDamage on a separate object named One shot audio at the
		// given position, leaving the looping clip on the main source.
		audio.PlayAudio(GameAudio.soundTypeEnum.DoDamage, false, true, new Vector3(7, 8, 0), false);
		AudioSource oneShot = ((AudioSource[])UnityEngine.Object.FindObjectsOfType(typeof(AudioSource))).Single(s => s.name == "One shot audio");
		Assert.Equal("DoDamage", oneShot.clip.name);
		Assert.Equal(new Vector3(7, 8, 0), oneShot.transform.position);
		Assert.Equal("Loop", source.clip.name);
		// Replacing the looping clip with a non-looping sound turns loop off again.
		audio.PlayAudio(GameAudio.soundTypeEnum.TakeDamage, false, false, Vector3.zero, true);
		Assert.False(source.loop);
		audio.PlayAudio(GameAudio.soundTypeEnum.Loop, true, false, Vector3.zero, true);
		// After the stop, PlayRandom sets a clip taken from CollectAudioArray and plays it without
		// looping.
		audio.StopAndInterruptAudio();
		audio.PlayRandom(GameAudio.soundTypeEnum.Collect);
		Assert.Contains(source.clip, audio.CollectAudioArray);
		Assert.True(source.isPlaying && !source.loop);
	}

	[Theory, InlineData(true), InlineData(false)]
	public void ASoundChangerChangesTheMusicOnceAndKeepsItSilentWhileMusicIsOff(bool musicOn) {
		SceneHelper.Fresh();
		// The MusicOn preference is set before the level loads, so it is in place when the music
		// starts.
		PlayerPrefs.SetInt(GameEnums.PlayerPrefEnum.MusicOn.ToString(), musicOn ? 1 : 0);
		Player player = SceneHelper.Level("Level_s01e01", p => {
			// x takes 5, then 27 (49 fails x < 30), so two changers stand in the player's path,
			// both switching to Menu.
			for (int x = 5; x < 30; x += 22) {
				SoundChanger changer = LevelScene.Box<SoundChanger>(LevelScene.Make("SoundChanger", x, 0), 2f, true);
				changer.Music = MusicEnum.Menu;
				changer.FadeInTime = changer.FadeOutTime = 0.5f;
			}
		});
		Engine.Run(3f);
		AudioSource music = AudioTests.music();
		Input.SetKey(KeyCode.RightArrow, true);
		// The first changer should switch the clip to Menu, at full volume with music on or at 0
		// with music off.
		Assert.True(SceneHelper.RunUntil(() => music.clip.name == "Menu" && music.volume == (musicOn ? 1 : 0), 5f));
		float least = 1;
		// Frames run until the player passes x = 29, beyond the second changer at 27, while the
		// lowest volume seen is recorded.
		while (player.transform.position.x < 29) {
			Engine.Frame();
			least = Mathf.Min(least, music.volume);
		}
		// With music on, the lowest volume must stay 1, so passing the second changer, which asks
		// for the clip already playing, does not dip the music.
		Assert.Equal(musicOn ? 1 : 0, least);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ASoundTriggerColliderWakesWhatEntersItsRangeAndStopsItOnExit() {
		GameObject range = null;
		ParticleEmitter hum = null;
		PackedSprite star = null, beetle = null;
		SceneHelper.Spawned(p => {
			// The range is a box of size 10 at x = 100; the hum at 97, the star at 100 and the
			// beetle at 103 all start within 3 units of its center.
			range = LevelScene.Make("Range", 100, 0);
			LevelScene.Box<SoundTriggerCollider>(range, 10f, true);
			hum = LevelScene.Box<ParticleEmitter>(LevelScene.Make("Hum", 97, 0), 1f, false);
			// The hum starts with emission off and its audio inactive, so the asserts after
			// spawning show that the range turned both on.
			hum.emit = false;
			LevelScene.Audio(hum.gameObject).IsInitiallyActive = false;
			GameObject go = LevelScene.Make("Star", 100, 0);
			star = LevelScene.Sprite(go);
			LevelScene.Box<ConsumableBreadcrumb>(go, 1f, false);
			go = LevelScene.Make("Beetle", 103, 0);
			LevelScene.Box<Beetle>(go, 1f, false);
			// The beetle's sprite is on a child named Body, so the checks show the range also
			// reaches sprites below the object that entered it.
			beetle = LevelScene.Sprite(LevelScene.Make("Body", 103, 0, go.transform));
		});
		Assert.True(hum.audio.enabled && hum.emit);
		Assert.Equal("Idle", star.CurrentAnim);
		Assert.Equal("Idle", beetle.CurrentAnim);
		// Moving the range to x = 200 leaves all three outside it, and a single frame is expected
		// to stop each of them.
		range.transform.position = new Vector3(200, 0, 0);
		Engine.Frame();
		Assert.False(hum.audio.enabled || hum.emit);
		Assert.Null(star.CurrentAnim);
		Assert.Null(beetle.CurrentAnim);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PausingTheAppStopsSourcesAndResumesThoseThatPlayed() {
		// The AudioSourceSuspendHack is added on its own object during set-up, so it is present
		// when the engine pauses.
		SceneHelper.Spawned(p => LevelScene.Make("Hack", 0, 0).AddComponent<AudioSourceSuspendHack>());
		AudioSource music = AudioTests.music(), idle = SceneHelper.Find<GuiController>().MyGameAudio.myAudioSource;
		// The idle source gets a clip but is never played, to check that resuming starts only
		// sources that were playing.
		idle.clip = new AudioClip("Idle", 1f);
		float time = music.time;
		Engine.Pause(true);
		Assert.False(music.isPlaying);
		Engine.Pause(false);
		Assert.True(music.isPlaying);
		// The music's time read before the pause is unchanged, so it resumes from the same point.
		Assert.Equal(time, music.time);
		Assert.False(idle.isPlaying);
		Assert.Empty(Engine.Errors);
	}
}
