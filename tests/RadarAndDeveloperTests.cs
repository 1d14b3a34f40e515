/*
 * Tests the radar that draws edge blips toward off-screen target indicators, the developer helpers
 * switched by platform or device generation, the debug scale logger, and HSBColor's round trip.
 * The radar tests count what GUI.Drawn holds after one frame.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class RadarAndDeveloperTests {

	/// <summary>
	/// Shared so each draw call can be matched by reference.
	/// </summary>
	static Texture2D blip = new Texture2D(16, 16);

	static Player radar(params Vector3[] indicators) {
		return SceneHelper.Spawned(p => {
			// Size 17 sets how much of the scene is on screen and so which indicators count as
			// off-screen.
			p.myCamera.orthographicSize = 17;
			RadarController radar = LevelScene.Make("Radar", 0, 0).AddComponent<RadarController>();
			radar.RadarCamera = p.myCamera;
			radar.BlipTexture = blip;
			foreach (Vector3 at in indicators) {
				LevelScene.Box<TriggerTargetIndicator>(LevelScene.Make("Indicator", at.x, at.y), 2f, true);
			}
		});
	}

	/// <summary>
	/// Clears the record first so the count covers exactly one frame.
	/// </summary>
	static int drawn() {
		GUI.Drawn.Clear();
		Engine.Frame();
		return GUI.Drawn.Count;
	}

	[Fact]
	public void TheRadarDrawsABlipAtTheScreenEdgeTowardsAnOffScreenIndicatorAndTouchingOneRemovesIt() {
		radar(new Vector3(0, 60, 0), new Vector3(5, 0, 0));
		Assert.Equal(1, drawn());
		Assert.Equal(blip, GUI.Drawn[0].Value);
		// The indicator at (0, 60) is straight above, so the 16-pixel blip is centred at width / 2
		// - 8 and sits half above the top edge at y -8; the one at (5, 0) is on screen and draws
		// nothing.
		Assert.Equal(new Rect(Screen.width / 2 - 8, -8, 16, 16), GUI.Drawn[0].Key);
		Input.SetKey(KeyCode.RightArrow, true);
		// Walking right touches the indicator at (5, 0), which removes it and leaves one.
		Assert.True(SceneHelper.RunUntil(() => UnityEngine.Object.FindObjectsOfType(typeof(TriggerTargetIndicator)).Length == 1, 3f));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheRadarDrawsNoBlipOnceTheIndicatorIsOnScreen() {
		Player player = radar(new Vector3(28, 10, 0));
		Assert.Equal(1, drawn());
		// The indicator at (28, 10) is off to the right, so its blip is within 20 pixels of the
		// right edge; it disappears once the player passes x 8.
		Assert.True(GUI.Drawn[0].Key.x > Screen.width - 20);
		Input.SetKey(KeyCode.RightArrow, true);
		Assert.True(SceneHelper.RunUntil(() => player.transform.position.x > 8, 5f));
		Assert.Equal(0, drawn());
		Assert.Empty(Engine.Errors);
	}

	[Theory, InlineData(RuntimePlatform.OSXEditor, true), InlineData(RuntimePlatform.Android, false)]
	public void InTheEditorTheDeveloperHelperZoomsLikeAnIPadAndMakesSuperHarry(RuntimePlatform platform, bool applied) {
		Player player = SceneHelper.Spawned(p => {
			Application.platform = platform;
			DeveloperHelper helper = LevelScene.Make("DeveloperHelper", 0, 0).AddComponent<DeveloperHelper>();
			helper.ShouldZoomLikeIPad = helper.ShouldBeSuperHarry = true;
		});
		// Only the editor applies a zoom above 20 and turns on the rainbow trail.
		Assert.Equal(applied, player.myCamera.orthographicSize > 20);
		Assert.Equal(applied, player.RainbowTrail.gameObject.active);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GenerationCheckerHidesTheRendererOnlyOnUntickedGenerations() {
		Renderer hidden = null, shown = null;
		SceneHelper.Fresh();
		Engine.RegisterScene("Menu", () => {
			// On an iPhone 3G, only the object unticked for that generation loses its renderer.
			iPhoneSettings.generation = iPhoneGeneration.iPhone3G;
			GameObject go = LevelScene.Make("Glow", 0, 0);
			hidden = go.AddComponent<MeshRenderer>();
			go.AddComponent<GenerationChecker>().ActiveOnIphone3g = false;
			go = LevelScene.Make("Shine", 0, 0);
			shown = go.AddComponent<MeshRenderer>();
			go.AddComponent<GenerationChecker>().ActiveOnIphone4 = false;
		});
		Application.LoadLevel("Menu");
		Assert.False(hidden.enabled);
		Assert.True(shown.enabled);
	}

	[Fact]
	public void DebugScaleCounterLogsTheObjectsAndTheScaledSpritesPerName() {
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		SceneHelper.Fresh();
		Engine.RegisterScene("Menu", () => {
			for (int a = 0; a < 3; a++) {
				GameObject leaf = LevelScene.Make("Leaf", 0, 0);
				leaf.transform.localScale = new Vector3(2, 2, 2);
				LevelScene.Sprite(leaf);
			}
			LevelScene.Make("Rock", 0, 0).transform.localScale = new Vector3(2, 2, 2);
			LevelScene.Make("Counter", 0, 0).AddComponent<DebugScaleCounter>();
		});
		Application.LoadLevel("Menu");
		Console.SetOut(log);
		try {
			Engine.Frame();
		} finally {
			// Restored in finally so a failing frame still puts the console back for later tests.
			Console.SetOut(console);
		}
		// Five objects: three scaled leaves, one scaled rock and the counter; only Leaf is listed
		// because only the leaves have sprites.
		Assert.Contains("5 GameObjects exists", log.ToString());
		Assert.Contains("There is 3 elements of type: Leaf", log.ToString());
		Assert.DoesNotContain("Rock", log.ToString());
	}

	[Theory]
	[InlineData(1, 0.5f, 0, 30)]
	[InlineData(0.2f, 0.8f, 0.4f, 140)]
	[InlineData(0.1f, 0.3f, 0.6f, 216)]
	[InlineData(0.5f, 0.2f, 0.8f, 270)]
	[InlineData(1, 0, 0.5f, 330)]
	[InlineData(0.5f, 0.5f, 0.5f, 0)]
	public void HSBColorConvertsBothWays(float r, float g, float b, float degrees) {
		Color color = new Color(r, g, b, 0.7f);
		HSBColor hsb = new HSBColor(color);
		// Hue is in turns: (1, 0.5, 0) gives 30 / 360 ≈ 0.0833, grey gives 0, brightness is the
		// largest channel, and the alpha of 0.7 must survive the round trip.
		Assert.Equal(degrees / 360f, hsb.h, 3);
		Assert.Equal(Mathf.Max(r, Mathf.Max(g, b)), hsb.b, 4);
		Color back = hsb.ToColor();
		Assert.Equal(new[] { r, g, b, 0.7f }, new[] { back.r, back.g, back.b, back.a }, new Close());
	}

	/// <summary>
	/// Floats are equal within 1e-4; GetHashCode returns 0 for all of them so it never contradicts
	/// the tolerant Equals.
	/// </summary>
	class Close : System.Collections.Generic.IEqualityComparer<float> {
		public bool Equals(float a, float b) {
			return Math.Abs(a - b) < 1e-4f;
		}

		public int GetHashCode(float a) {
			return 0;
		}
	}
}
