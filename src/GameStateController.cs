/*
 * Sits on the persistent object beside LevelContainer and AudioController. Holds the saved
 * progress in the static myGameState, stored in PlayerPrefs as XML under one key, and the settings
 * stored as PlayerPrefs ints named after GameEnums.PlayerPrefEnum. Awake loads the state (or makes
 * a new one from the LevelContainer), so it is ready before any level object's Start reads it.
 * Also answers whether Crystal is on, hands over the Crystal player's gifts and badge count, and
 * loads the level of an incoming Crystal challenge.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

public class GameStateController : MonoBehaviour {

	public static GameState myGameState;
	public static bool WasStartedFromChallenge;

	private static LevelContainer levelContainer;
	private const string gameStateKey = "GameState";

	void Awake () {
		DontDestroyOnLoad(gameObject);
		// LevelContainer comes first on the same object, so its levels are filled by now.
		loadGameState((LevelContainer)GetComponent(typeof(LevelContainer)));
		// Crystal outlives a restart's new controller; the handler is static, so it is added once.
		CrystalUnityBasic.Instance.IncomingChallengeEvent -= challengeReceived;
		CrystalUnityBasic.Instance.IncomingChallengeEvent += challengeReceived;
	}

	public static void NewLevelLoaded () {
		if(myGameState == null){
			loadGameState((LevelContainer)FindObjectOfType(typeof(LevelContainer)));
		}
	}

	private static void loadGameState (LevelContainer container) {
		levelContainer = container;
		if(PlayerPrefs.HasKey(gameStateKey)){
			XmlSerializer serializer = new XmlSerializer(typeof(GameState));
			myGameState = (GameState)serializer.Deserialize(new StringReader(PlayerPrefs.GetString(gameStateKey)));
		}
		else{
			myGameState = new GameState();
		}
		// A new state gets a record per level (the first one enabled) and per achievement. A saved
		// one gets those it lacks, added at the end so the records keep the order of the levels
		// (the full game has more levels than a state saved by the free version).
		foreach(LevelInfo levelInfo in container.Levels){
			if(myGameState.levelStates.Find(ls => ls.levelEnum == levelInfo.levelName) == null){
				LevelState levelState = new LevelState(levelInfo.levelName);
				levelState.IsEnabled = myGameState.levelStates.Count == 0;
				levelState.Season = levelInfo.Season;
				myGameState.levelStates.Add(levelState);
			}
		}
		foreach(Achievement achievement in container.Achievements){
			if(myGameState.achievementStates.Find(a => a.AchievementEnum == achievement.AchievementEnum) == null){
				myGameState.achievementStates.Add(new AchievementState(achievement.AchievementEnum));
			}
		}
		myGameState.UpdateDicts(container.Levels);
	}

	private static void saveGameState () {
		StringWriter writer = new StringWriter();
		new XmlSerializer(typeof(GameState)).Serialize(writer, myGameState);
		PlayerPrefs.SetString(gameStateKey, writer.ToString());
	}

	/// <summary>
	/// With merge, a finished run improves the saved record of its level: completed, enabled, the
	/// best score, the best medals and the best time. Without, the record is stored as given.
	/// </summary>
	public static void SetLevelState (LevelState levelState, bool merge) {
		if(merge){
			LevelState saved = myGameState.GetLevelState(levelState.levelEnum);
			saved.IsCompleted = saved.IsCompleted || levelState.IsCompleted;
			saved.IsEnabled = saved.IsEnabled || levelState.IsEnabled || levelState.IsCompleted;
			if(levelState.Score > saved.Score){
				saved.Score = levelState.Score;
			}
			// Medal values rise from NONE to GOLD.
			if(levelState.medalInfo.Time > saved.medalInfo.Time){
				saved.medalInfo.Time = levelState.medalInfo.Time;
			}
			if(levelState.medalInfo.Pickups > saved.medalInfo.Pickups){
				saved.medalInfo.Pickups = levelState.medalInfo.Pickups;
			}
			// A time of 0 means none yet.
			if(levelState.CompleteTime > 0 && (saved.CompleteTime == 0 || levelState.CompleteTime < saved.CompleteTime)){
				saved.CompleteTime = levelState.CompleteTime;
			}
		}
		else{
			int index = myGameState.levelStates.FindIndex(ls => ls.levelEnum == levelState.levelEnum);
			myGameState.levelStates[index] = levelState;
			myGameState.UpdateDicts(levelContainer.Levels);
		}
		saveGameState();
	}

	// The state handed in is the saved entry itself, so saving is all that is left.
	public static void SetAchievementState (AchievementState achievementState) {
		saveGameState();
	}

	public static void SetHitsTaken (int hitsTaken) {
		myGameState.HitsTaken = hitsTaken;
		saveGameState();
	}

	public static void SetCollectedStars (int starsCollected) {
		myGameState.StarsCollectedCombined = starsCollected;
		saveGameState();
	}

	public static GameEnums.PlayerPrefInputEnum GetChosenInputStyle () {
		return (GameEnums.PlayerPrefInputEnum)PlayerPrefs.GetInt(GameEnums.PlayerPrefEnum.chosenOrientation.ToString(), (int)GameEnums.PlayerPrefInputEnum.Normal);
	}

	public static void SetChosenOrientation (GameEnums.PlayerPrefInputEnum inputStyle) {
		PlayerPrefs.SetInt(GameEnums.PlayerPrefEnum.chosenOrientation.ToString(), (int)inputStyle);
	}

	public static bool isMusicOn () {
		return PlayerPrefs.GetInt(GameEnums.PlayerPrefEnum.MusicOn.ToString(), 1) == 1;
	}

	public static void ChangeMusicOnOff (SubMenuMusic menu) {
		bool musicOn = !isMusicOn();
		PlayerPrefs.SetInt(GameEnums.PlayerPrefEnum.MusicOn.ToString(), musicOn ? 1 : 0);
		// The AudioController exists once a level has made the persistent object.
		AudioController audioController = FindObjectOfType(typeof(AudioController)) as AudioController;
		if(audioController != null){
			audioController.SetMusicOn(musicOn);
		}
		menu.SetTextValue(musicOn);
	}

	public static void SetIAPState (int value, ShopItem.IAPType iapType, GameEnums.PlayerPrefEnum playerPref) {
		PlayerPrefs.SetInt(playerPref.ToString(), value);
	}

	public bool GetSuperHarryState () {
		return PlayerPrefs.GetInt(GameEnums.PlayerPrefEnum.SuperHarry.ToString()) == 1;
	}

	// Only a purchase sets FullGameVersion to 1.
	public static bool GetFreeVersion () {
		return PlayerPrefs.GetInt(GameEnums.PlayerPrefEnum.FullGameVersion.ToString()) != 1;
	}

	public static bool GetPPDSinglePayment () {
		return PlayerPrefs.GetInt(GameEnums.PlayerPrefEnum.FullGameVersion.ToString()) == 1;
	}

	public static bool GetCrystal () {
		return Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.IPadPlayer;
	}

	// The signed-in Crystal player's gifts, or null when there are none.
	public GameEnums.GiftEnum[] GetGiftDict () {
		CrystalPlayer player = CrystalUnityBasic.Instance.Player as CrystalPlayer;
		if(player == null || player.gifts == null || player.gifts.Count == 0){
			return null;
		}
		GameEnums.GiftEnum[] gifts = new GameEnums.GiftEnum[player.gifts.Count];
		for(int i = 0; i < gifts.Length; i++){
			gifts[i] = (GameEnums.GiftEnum)System.Enum.Parse(typeof(GameEnums.GiftEnum), player.gifts[i]);
		}
		return gifts;
	}

	public static int NotificationBadges {
		get {
			CrystalPlayer player = CrystalUnityBasic.Instance.Player as CrystalPlayer;
			return player == null ? 0 : player.badgeNumber;
		}
	}

	public static List<GameEnums.LevelEnum> GetRelevantLevels (GameEnums.LeaderBoardEnum leaderBoardEnum) {
		return levelContainer.GetRelevantLevelInfo(leaderBoardEnum);
	}

	private static void challengeReceived (string challengeId) {
		WasStartedFromChallenge = true;
		Application.LoadLevel(levelContainer.GetChallengeLevel(challengeId).ToString());
	}

	public static void PostChallenge () {
		GameCenterController.CompleteAchievement(Achievement.AchievementNameEnum.NobodyCallsMeChicken);
	}

	public static void ChangeTime (bool shouldRun) {
		Time.timeScale = shouldRun ? 1 : 0;
	}

	/// <summary>
	/// Sizes the box (on an unscaled transform) so its touch area is TouchHeightInches high on any
	/// screen, keeping its shape: the camera shows 2 * orthographicSize world units over
	/// Screen.height pixels, and an inch is Screen.dpi pixels.
	/// </summary>
	public static void SetScreenPPIModifier (Camera cam, BoxCollider box) {
		const float TouchHeightInches = 0.75f;
		float unitsPerInch = Screen.dpi * 2f * cam.orthographicSize / Screen.height;
		float scale = TouchHeightInches * unitsPerInch / box.size.y;
		box.size = new Vector3(box.size.x * scale, box.size.y * scale, box.size.z);
	}
}
