/*
 * Does the engine's part that scene files would: registers the prefabs the game loads from
 * Resources and builds a level scene in code, with the fields set as the editor would set them.
 * Objects are built in the order their Awake needs (the GUI controller makes the spawn
 * controller; the background and checkpoint controllers register before the player).
 */
using UnityEngine;

public static class LevelScene {

	/// <summary>
	/// Each call makes a new clip, so no two components share one clip object; the music clips
	/// built in music get 60 as their second argument instead of 0.5.
	/// </summary>
	public static AudioClip Clip(string name) {
		return new AudioClip(name, 0.5f);
	}

	/// <summary>
	/// The position is set before the parent, and setting a Unity parent keeps the world position,
	/// so x and y are world coordinates: Make("GoTo", 64, 2, cage) sits at 64, 2, not 124, 2.
	/// </summary>
	public static GameObject Make(string name, float x, float y, Transform parent = null) {
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		if (parent != null) {
			go.transform.parent = parent;
		}
		return go;
	}

	/// <summary>
	/// The collider goes on before T, because Unity runs a component's Awake inside AddComponent,
	/// and T's Awake can then already find the collider. The box is a cube with every side equal to
	/// size; isTrigger chooses between a trigger area and a solid body.
	/// </summary>
	public static T Box<T>(GameObject go, float size, bool isTrigger) where T : Component {
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(size, size, size);
		box.isTrigger = isTrigger;
		return go.AddComponent<T>();
	}

	/// <summary>
	/// The renderer is added before the sprite. The sprite gets a single animation named Idle.
	/// </summary>
	public static PackedSprite Sprite(GameObject go) {
		go.AddComponent<MeshRenderer>();
		PackedSprite sprite = go.AddComponent<PackedSprite>();
		sprite.textureAnimations = new[] { new TextureAnim { name = "Idle" } };
		return sprite;
	}

	public static SpriteText Text(string name, Transform parent) {
		GameObject go = Make(name, 0, 0, parent);
		go.AddComponent<MeshRenderer>();
		return go.AddComponent<SpriteText>();
	}

	/// <summary>
	/// Every call adds a separate GameAudio with its own new clips, and the object it sits on
	/// serves as the audio parent.
	/// </summary>
	public static GameAudio Audio(GameObject go) {
		GameAudio audio = go.AddComponent<GameAudio>();
		audio.TakeDmgAudio = Clip("TakeDamage");
		audio.DoDmgAudio = Clip("DoDamage");
		audio.CollectAudio = Clip("Collect");
		audio.CollectAudioArray = new[] { Clip("Collect1"), Clip("Collect2") };
		audio.DragAudio = Clip("Drag");
		audio.LoopAudio = Clip("Loop");
		audio.OnAudio = Clip("On");
		audio.OffAudio = Clip("Off");
		audio.ExtraLifeAudio = Clip("ExtraLife");
		audio.AchievementAudio = Clip("Achievement");
		audio.PlayerDieAudio = Clip("PlayerDie");
		audio.PlayerSpawnAudio = Clip("PlayerSpawn");
		audio.AudioParent = go;
		return audio;
	}

	static UIPanel panel(string name, Transform parent) {
		return Make(name, 0, 0, parent).AddComponent<UIPanel>();
	}

	/// <summary>
	/// The clip takes the enum member's name, so MusicEnum.Menu gives a clip called "Menu".
	/// AudioController.getClip finds clips by ClipType, not by that name.
	/// </summary>
	static MusicClip music(MusicEnum type) {
		return new MusicClip { ClipType = type, Clip = new AudioClip(type.ToString(), 60f) };
	}

	/// <summary>The prefabs SpawnController loads: itself, and the persistent controllers.</summary>
	public static void RegisterPrefabs() {
		// Both prefabs are registered under the resource names that SpawnController loads. The
		// spawn controller prefab is kept apart from the persistent one.
		GameObject spawn = Engine.Prefab("PersistentSpawnController");
		spawn.AddComponent<SpawnController>();
		Engine.RegisterResource("PersistentSpawnController", spawn);
		GameObject persistent = Engine.Prefab("PersistentController");
		// LevelContainer must come before GameStateController, whose Awake reads it through
		// GetComponent. AudioController comes last, and its Awake reads the music setting through
		// GameStateController.
		persistent.AddComponent<LevelContainer>();
		persistent.AddComponent<GameStateController>();
		persistent.AddComponent<AudioController>().MusicClips = new[] { music(MusicEnum.MainTheme), music(MusicEnum.Menu) };
		Engine.RegisterResource("PersistentController", persistent);
	}

	/// <summary>A level: the player starts at x 0 and flies right past three stars, a spike and a
	/// checkpoint to the level-complete cage at x 60. Returns the player.</summary>
	public static Player Build() {
		GameObject gui = Make("GUI", 0, 0);
		GuiController guiController = gui.AddComponent<GuiController>();
		guiController.MyGameAudio = Audio(gui);
		guiController.GUI_Collected = Text("Collected", gui.transform);
		guiController.AchievementText = Text("AchievementText", gui.transform);
		guiController.AchievementPanelManager = Make("AchievementPanels", 0, 0, gui.transform).AddComponent<UIPanelManager>();
		guiController.AchievementPanel = panel("Achievement", guiController.AchievementPanelManager.transform);
		guiController.LevelCompletePopUpPanel = panel("PopUp", guiController.AchievementPanelManager.transform);
		guiController.GameOverPanelManager = Make("GamePanels", 0, 0, gui.transform).AddComponent<UIPanelManager>();
		// All seven game panels share this manager's transform as their parent.
		Transform panels = guiController.GameOverPanelManager.transform;
		guiController.GameUIPanel = panel("GameUI", panels);
		guiController.LevelCompleteStarPanel = panel("Stars", panels);
		guiController.LevelCompleteTimePanel = panel("Time", panels);
		guiController.LevelCompleteScorePanel = panel("Score", panels);
		guiController.LoadingPanel = panel("Loading", panels);
		guiController.ChallengeCompletePanel = panel("ChallengeComplete", panels);
		guiController.ChoosePlayStylePanel = panel("ChoosePlayStyle", panels);

		GameObject cameraObject = Make("Camera", 0, 0);
		// Objects in the level lie at z 0, so the camera sits 10 units in front of them.
		cameraObject.transform.position = new Vector3(0, 0, -10);
		Camera camera = cameraObject.AddComponent<Camera>();
		GameObject background = Make("Background", 0, 0);
		BackgroundController backgroundController = background.AddComponent<BackgroundController>();
		backgroundController.BackgroundCamera = camera;
		// MoveBackgrounds reads both arrays with one index, so each layer needs a factor. With a
		// factor of 0.5, a player at x 20 moves the far layer to x 10 from its start.
		backgroundController.Layers = new[] { Make("FarLayer", 0, 0, background.transform).transform };
		backgroundController.ParallaxFactors = new[] { 0.5f };
		backgroundController.Cover = Make("Cover", 0, 0, background.transform);
		// The pause cover starts clear.
		backgroundController.Cover.AddComponent<MeshRenderer>().material.color = Color.clear;
		Make("CheckpointController", 0, 0).AddComponent<CheckpointController>();
		Make("Input", 0, 0).AddComponent<InputMetaController>();

		// Built without a trigger, so the player can never touch it. It exists only as the
		// LevelInitializer's start, and it has to be made first so it can be assigned there.
		Checkpoint start = checkpoint("StartCheckpoint", 0, false);
		LevelInitializer initializer = Make("LevelInitializer", 0, 0).AddComponent<LevelInitializer>();
		initializer.StartCheckpoint = start;
		initializer.LevelColor = new Color(0.2f, 0.3f, 0.5f);

		GameObject playerObject = Make("Player", 0, 0);
		// The layer is looked up by the enum member's name, so a layer with that name has to
		// exist.
		playerObject.layer = LayerMask.NameToLayer(GameEnums.LayerEnum.Player.ToString());
		Rigidbody body = playerObject.AddComponent<Rigidbody>();
		body.mass = 10f;
		body.useGravity = false;
		// A kinematic body with no gravity moves only when code moves it. The ConstantForce and
		// collider are added after it.
		body.isKinematic = true;
		playerObject.AddComponent<ConstantForce>();
		playerObject.AddComponent<SphereCollider>().radius = 1f;
		Player player = playerObject.AddComponent<Player>();
		player.myCamera = camera;
		player.MyGameAudio = Audio(playerObject);
		player.SnailRenderer = playerObject.AddComponent<MeshRenderer>();
		player.SnailPackedSprite = playerObject.AddComponent<PackedSprite>();
		GameObject shield = Make("Shield", 0, 0, playerObject.transform);
		player.ShieldObjectRenderer = shield.AddComponent<MeshRenderer>();
		player.ShieldPackedSprite = shield.AddComponent<PackedSprite>();
		GameObject trail = Make("RainbowTrail", 0, 0, playerObject.transform);
		player.RainbowTrail = trail.AddComponent<TrailRenderer>();
		// The trail object starts switched off.
		trail.active = false;

		GameObject score = Make("ScoreController", 0, 0);
		score.AddComponent<ScoreController>().MyGameAudio = Audio(score);
		gameOverMenu(gui.transform);

		// Three stars on the Consumable layer sit at x 10, 20 and 30, each with a trigger box of
		// size 2.
		for (int a = 1; a <= 3; a++) {
			GameObject star = Make("Star" + a, 10 * a, 0);
			star.layer = LayerMask.NameToLayer(GameEnums.LayerEnum.Consumable.ToString());
			Audio(star);
			Sprite(star);
			Box<ConsumableBreadcrumb>(star, 2f, true);
		}
		// The spike box is solid rather than a trigger, so touching it gives a collision, not a
		// trigger event.
		GameObject spike = Make("Spikes", 35, 0);
		spike.layer = LayerMask.NameToLayer(GameEnums.LayerEnum.EnemyObjects.ToString());
		Box<Spikes>(spike, 2f, false);
		// A touchable checkpoint at x 45 with a trigger box of size 3. Its return value is not
		// needed.
		checkpoint("Checkpoint", 45, true);

		GameObject cage = Make("LevelComplete", 60, 0);
		// The cage's trigger box is size 4, so it reaches from x 58 to 62.
		LevelComplete levelComplete = Box<LevelComplete>(cage, 4f, true);
		levelComplete.AnimTime = 1;
		levelComplete.LevelCompleteGoTo = Make("GoTo", 64, 2, cage.transform).transform;
		levelComplete.PrisonerSprite = Sprite(Make("Prisoner", 60, 0, cage.transform));
		levelComplete.Cage = Sprite(Make("Cage", 60, 0, cage.transform));
		levelComplete.Particles = cage.AddComponent<ParticleEmitter>();
		levelComplete.Particles2 = Make("Particles2", 60, 0, cage.transform).AddComponent<ParticleEmitter>();
		levelComplete.MyGameAudio = Audio(cage);
		return player;
	}

	/// <summary>
	/// Worked for x 45: SpawnPos is at 45, SpawnStart at 40, and the flowers at 44 and 46. SpawnEnd
	/// is the same transform as SpawnPosObject, not a copy.
	/// </summary>
	static Checkpoint checkpoint(string name, float x, bool withTrigger) {
		GameObject go = Make(name, x, 0);
		// Without a trigger, the checkpoint gets only the component and no collider.
		Checkpoint checkpoint = withTrigger ? Box<Checkpoint>(go, 3f, true) : go.AddComponent<Checkpoint>();
		checkpoint.SpawnPosObject = Make("SpawnPos", x, 0, go.transform).transform;
		checkpoint.SpawnStart = Make("SpawnStart", x - 5, 0, go.transform).transform;
		checkpoint.SpawnEnd = checkpoint.SpawnPosObject;
		checkpoint.Flower01 = Sprite(Make("Flower01", x - 1, 0, go.transform));
		checkpoint.Flower02 = Sprite(Make("Flower02", x + 1, 0, go.transform));
		checkpoint.particleStars = go.AddComponent<ParticleEmitter>();
		checkpoint.myGameAudio = Audio(go);
		return checkpoint;
	}

	static void gameOverMenu(Transform parent) {
		GameObject menu = Make("GameOverMenu", 0, 0, parent);
		SubMenuGameOver gameOver = menu.AddComponent<SubMenuGameOver>();
		// The two result panels differ only in their PanelType. Each one gets its own texts, medal
		// and audio.
		gameOver.StarsPanel = levelCompletePanel("StarsPanel", LevelCompletePanel.PanelType.Stars, menu.transform);
		gameOver.TimePanel = levelCompletePanel("TimePanel", LevelCompletePanel.PanelType.Time, menu.transform);
		GameObject scoreObject = Make("ScorePanel", 0, 0, menu.transform);
		// The score panel has its own component type, with five texts that all sit under its
		// object.
		LevelCompletePanelScore scorePanel = scoreObject.AddComponent<LevelCompletePanelScore>();
		scorePanel.ScoreText = Text("Score", scoreObject.transform);
		scorePanel.TimeBonusText = Text("TimeBonus", scoreObject.transform);
		scorePanel.TimeText = Text("TimeScore", scoreObject.transform);
		scorePanel.PickupsText = Text("PickupsScore", scoreObject.transform);
		scorePanel.RecordText = Text("Record", scoreObject.transform);
		gameOver.ScorePanel = scorePanel;
		// The next-scene button is left without any scene set here.
		gameOver.NextScene = Make("NextScene", 0, 0, menu.transform).AddComponent<UIBtnLoadScene>();
	}

	static LevelCompletePanel levelCompletePanel(string name, LevelCompletePanel.PanelType type, Transform parent) {
		GameObject go = Make(name, 0, 0, parent);
		LevelCompletePanel levelPanel = go.AddComponent<LevelCompletePanel>();
		levelPanel.Type = type;
		// The Run, Gold and Best texts are all children of the panel's object.
		levelPanel.RunText = Text("Run", go.transform);
		levelPanel.GoldText = Text("Gold", go.transform);
		levelPanel.BestText = Text("Best", go.transform);
		levelPanel.Medal = Sprite(Make("Medal", 0, 0, go.transform));
		levelPanel.MyGameAudio = Audio(go);
		return levelPanel;
	}
}
