/*
 * Builds what a level scene holds (the example's LevelScene, as the engine would load it) and
 * runs it with the engine stand-in's frames. Tests run one at a time: the engine is one process.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class SceneHelper {

	/// <summary>A fresh start of the game; keepPlayerPrefs for a restart with the saved settings.</summary>
	public static void Fresh(bool keepPlayerPrefs = false) {
		Engine.Reset(keepPlayerPrefs);
		GameStateController.WasStartedFromChallenge = false;
		LevelScene.RegisterPrefabs();
	}

	/// <summary>Loads the example's level under name, with extra objects built into the same scene.</summary>
	public static Player Level(string name = "Level_s01e01", Action<Player> extra = null) {
		Player player = null;
		Engine.RegisterScene(name, () => {
			player = LevelScene.Build();
			if (extra != null) {
				extra(player);
			}
		});
		Application.LoadLevel(name);
		return player;
	}

	/// <summary>A fresh game with the level loaded and the player spawned (about 3 s of play).</summary>
	public static Player Spawned(Action<Player> extra = null) {
		Fresh();
		Player player = Level("Level_s01e01", extra);
		Engine.Run(3f);
		return player;
	}

	public static T Find<T>() where T : UnityEngine.Object {
		return (T)UnityEngine.Object.FindObjectOfType(typeof(T));
	}

	/// <summary>A private field of the game's object, as the test needs to see it.</summary>
	public static T Get<T>(object target, string field) {
		for (Type t = target.GetType(); t != null; t = t.BaseType) {
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null) {
				return (T)f.GetValue(target);
			}
		}
		throw new ArgumentException(field);
	}

	/// <summary>Runs frames until done holds, at most seconds long; returns done.</summary>
	public static bool RunUntil(Func<bool> done, float seconds) {
		for (float t = 0; t < seconds && !done(); t += 0.02f) {
			Engine.Frame();
		}
		return done();
	}
}
