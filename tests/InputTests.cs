/*
 * Checks how player input becomes movement: keyboard keys, device tilt read from
 * Input.acceleration, and an on-screen joystick, along with the menus that switch between tilt and
 * stick. Each test builds a scene through SceneHelper or the device helper, feeds simulated input,
 * and runs the engine in fixed time. It then measures the change in the rigidbody's velocity with
 * push. Which controller is live is read from each component's private isActive field, and every
 * test ends by checking that the engine logged no errors.
 */
using System;
using UnityEngine;
using Xunit;

public class InputTests {

	/// <summary>A fresh game on that platform with that style saved, the device held at rest for
	/// Normal, the level loaded with an on-screen stick and a gyro, and the player spawned.</summary>
	static Player device(RuntimePlatform platform, GameEnums.PlayerPrefInputEnum style, Action<Player> extra = null) {
		SceneHelper.Fresh();
		Application.platform = platform;
		GameStateController.SetChosenOrientation(style);
		// This reading is the rest pose for the Normal style. The tilt theory moves from it:
		// Normal in LandscapeLeft changes only y, from 0 to -0.3, and still expects a push of 7
		// along x.
		Input.acceleration = new Vector3(-0.6f, 0, -0.8f);
		Player player = SceneHelper.Level("Level_s01e01", p => {
			Joystick stick = LevelScene.Make("Joystick", 0, 0).AddComponent<Joystick>();
			stick.SizePercent = 20;
			stick.PosPercent = 5;
			// Both controllers exist on every device run; the platform and the saved style decide
			// which one ends up active, as the editor/device theory checks.
			LevelScene.Make("Gyro", 0, 0).AddComponent<InputGyroController>();
			if (extra != null) {
				extra(p);
			}
		});
		// Three seconds of simulated time let the player spawn before the caller starts measuring.
		Engine.Run(3f);
		return player;
	}

	static bool active<T>() where T : MonoBehaviour {
		// With one such component in the scene, this is that controller's own private flag read by
		// reflection.
		return SceneHelper.Get<bool>(SceneHelper.Find<T>(), "isActive");
	}

	/// <summary>The player's change of velocity over half a second (25 fixed steps).</summary>
	static Vector3 push(Player player) {
		Vector3 before = player.rigidbody.velocity;
		Engine.Run(0.5f);
		return player.rigidbody.velocity - before;
	}

	[Fact]
	public void KeysPushThePlayerDiagonalsNormalisedWithTheFlyAnimAndTheBackgroundFollowing() {
		Player player = SceneHelper.Spawned();
		// The keyboard controller is present in the default spawned level under this object name.
		Assert.Equal("KeyBoardController", SceneHelper.Find<InputKeyboardController>().name);
		Input.SetKey(KeyCode.RightArrow, true);
		Vector3 right = push(player);
		// Holding one arrow for half a second changes velocity by exactly 7 along x.
		Assert.Equal(7f, right.x, 3);
		Assert.Equal(0f, right.y, 3);
		Assert.Equal("GoRight", player.SnailPackedSprite.CurrentAnim);
		// The first background layer sits at about half the player's x, lagging behind it by up to
		// 0.2.
		Assert.InRange(SceneHelper.Find<BackgroundController>().Layers[0].position.x - player.transform.position.x * 0.5f, -0.2f, 0f);
		// Releasing the arrow first leaves only D and W held, so the second push measures the
		// diagonal alone.
		Input.SetKey(KeyCode.RightArrow, false);
		Input.SetKey(KeyCode.D, true);
		Input.SetKey(KeyCode.W, true);
		Vector3 diagonal = push(player);
		// Diagonals are normalised: each axis gets 7/√2 ≈ 4.95, keeping the total change at 7
		// rather than 7√2 ≈ 9.9.
		Assert.Equal(7f / Mathf.Sqrt(2), diagonal.x, 3);
		Assert.Equal(7f / Mathf.Sqrt(2), diagonal.y, 3);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(GameEnums.PlayerPrefInputEnum.Normal, ScreenOrientation.LandscapeLeft, -0.6f, -0.3f, -0.8f)]
	[InlineData(GameEnums.PlayerPrefInputEnum.TopDown, ScreenOrientation.LandscapeLeft, -0.3f, -0.3f, -1f)]
	[InlineData(GameEnums.PlayerPrefInputEnum.Normal, ScreenOrientation.LandscapeRight, 0.6f, 0.3f, -0.8f)]
	public void TiltingTheDeviceMovesThePlayerTopDownFromItsOwnRestAndLandscapeRightInverted(GameEnums.PlayerPrefInputEnum style, ScreenOrientation orientation, float x, float y, float z) {
		Player player = device(RuntimePlatform.Android, style);
		// Orientation and tilt are set after spawning, on top of the rest pose that device()
		// applied.
		Screen.orientation = orientation;
		Input.acceleration = new Vector3(x, y, z);
		// One frame lets the controllers read the new tilt before push takes its starting
		// velocity.
		Engine.Frame();
		Vector3 moved = push(player);
		// Every row yields the same push. TopDown is measured from its own rest rather than
		// Normal's, and LandscapeRight flips the signs of x and y, so (0.6, 0.3) there matches
		// (-0.6, -0.3) in LandscapeLeft.
		Assert.Equal(7f, moved.x, 3);
		Assert.Equal(0f, moved.y, 3);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(RuntimePlatform.OSXEditor, GameEnums.PlayerPrefInputEnum.Joystick, true, false, false)]
	[InlineData(RuntimePlatform.Android, GameEnums.PlayerPrefInputEnum.Joystick, false, true, false)]
	[InlineData(RuntimePlatform.IPhonePlayer, GameEnums.PlayerPrefInputEnum.TopDown, false, false, true)]
	public void TheEditorPlaysByKeyboardAndADeviceByTheSavedStyle(RuntimePlatform platform, GameEnums.PlayerPrefInputEnum style, bool keyboard, bool stick, bool tilt) {
		device(platform, style);
		// On the editor platform only the keyboard controller exists, and neither stick nor tilt
		// is active, whatever style is saved.
		Assert.Equal(keyboard, SceneHelper.Find<InputKeyboardController>() != null);
		Assert.Equal(stick, active<Joystick>());
		Assert.Equal(tilt, active<InputGyroController>());
		// The saved style is left as it was in every row.
		Assert.Equal(style, GameStateController.GetChosenInputStyle());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ChoosingTheJoystickActivatesItSavesTheStyleRunsTimeAndATouchSteers() {
		SubMenuJoystick menu = null;
		Player player = device(RuntimePlatform.Android, GameEnums.PlayerPrefInputEnum.Normal, p => menu = LevelScene.Make("StyleMenu", 0, 0).AddComponent<SubMenuJoystick>());
		Assert.True(active<InputGyroController>());
		// Time is stopped first, so the check below shows that choosing a style sets the scale
		// back to 1.
		Time.timeScale = 0;
		menu.ChooseJoystick();
		Assert.True(active<Joystick>());
		Assert.False(active<InputGyroController>());
		Assert.Equal(GameEnums.PlayerPrefInputEnum.Joystick, GameStateController.GetChosenInputStyle());
		Assert.Equal(1f, Time.timeScale);
		// A touch at (600, 400) lies outside the stick and gives no push; one at (180, 115.2)
		// steers right with no vertical part.
		Input.SetTouches(new Touch { position = new Vector2(600, 400) });
		Assert.Equal(Vector3.zero, push(player));
		Input.SetTouches(new Touch { position = new Vector2(180, 115.2f) });
		Vector3 moved = push(player);
		Assert.True(moved.x > 5f);
		Assert.Equal(0f, moved.y, 3);
		Assert.Empty(Engine.Errors);
	}

	static UIBtnChangePanel button(SubMenuOrientation menu, string method) {
		// The button is parented to the menu and, when pressed, invokes the menu method given by
		// its string name.
		UIBtnChangePanel button = LevelScene.Make(method, 0, 0, menu.transform).AddComponent<UIBtnChangePanel>();
		button.scriptWithMethodToInvoke = menu;
		button.methodToInvoke = method;
		return button;
	}

	[Fact]
	public void TheOrientationMenuDisablesTheChosenButtonAndChoosesThatTilt() {
		SubMenuOrientation menu = null;
		device(RuntimePlatform.Android, GameEnums.PlayerPrefInputEnum.Joystick, p => {
			menu = LevelScene.Make("OrientationMenu", 0, 0).AddComponent<SubMenuOrientation>();
			menu.NormalPosButton = button(menu, "chooseOrientationNormal");
			menu.TopDownPosButton = button(menu, "chooseOrientationTopDown");
			menu.VerticalPosButton = button(menu, "chooseOrientationVertical");
		});
		Time.timeScale = 0;
		menu.TopDownPosButton.Press();
		// Pressing a choice disables only that button; the other two stay active.
		Assert.Equal(UIButton.CONTROL_STATE.DISABLED, menu.TopDownPosButton.controlState);
		Assert.Equal(UIButton.CONTROL_STATE.ACTIVE, menu.NormalPosButton.controlState);
		Assert.Equal(UIButton.CONTROL_STATE.ACTIVE, menu.VerticalPosButton.controlState);
		// The gyro's private chosenOrientation follows the pressed button, and the tilt controller
		// replaces the stick.
		Assert.Equal(GameEnums.PlayerPrefInputEnum.TopDown, SceneHelper.Get<GameEnums.PlayerPrefInputEnum>(SceneHelper.Find<InputGyroController>(), "chosenOrientation"));
		Assert.True(active<InputGyroController>());
		Assert.False(active<Joystick>());
		Assert.Equal(GameEnums.PlayerPrefInputEnum.TopDown, GameStateController.GetChosenInputStyle());
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(Engine.Errors);
	}
}
