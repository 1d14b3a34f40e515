/*
 * Tracks the player's score during a level and runs the level-end flow. Awake registers with the
 * shared SpawnController, so that instance must already exist. Start then reads the other
 * controllers from it and counts the level's ConsumableBreadcrumb objects. GameOverLost saves
 * totals and returns to the menu after 2 s. GameOverWon starts the player's finish animation,
 * builds a LevelState with medals and score, and chains coroutines that bring in the stars, time,
 * score and pop-up panels two seconds apart. In challenge mode the chain instead posts the
 * challenge result and loads the menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScoreController : MonoBehaviour {
	private Player playerObj;
	private SpawnController thisSpawnController;

	private GuiController thisGuiController;
	private LevelContainer thisLevelContainer;
	private AudioController thisAudioController;
	public GameAudio MyGameAudio;
	private int consumablesCollected = 0;
	/// <summary>
	/// Raised by the same points as consumablesCollected; this total feeds the medal lookup and
	/// GetConsumablesCollected.
	/// </summary>
	private int combinedConsumablesCollected = 0;
	/// <summary>
	/// Base for the time bonus, scaled by gold time over time taken in calcScore.
	/// </summary>
	private int timeScore = 5000;
	public ScoreStruct levelScores;
	/// <summary>
	/// Points per medal: gold 10000, silver 5000, anything else 1000.
	/// </summary>
	private int scoreGold = 10000;
	private int scoreSilver = 5000;
	private int scoreBronze = 1000;
	private int avaliableCollectables;
	private int hitsTaken = 0;
	private int shieldsLost= 0;
	private GameState myGameState;

	void Awake(){
		thisSpawnController = SpawnController.ThisSpawnController;
		thisSpawnController.Register(this);
	}

	// Use this for initialization
	void Start () {
		myGameState = GameStateController.myGameState;
		consumablesCollected = 0;
		thisAudioController = thisSpawnController.AudioControllerObject;
		thisLevelContainer = thisSpawnController.LevelContainerObject;
		playerObj = (Player)FindObjectOfType(typeof(Player));
		thisGuiController = thisSpawnController.GuiControllerObject;
		// Counted once at Start; this is the denominator shown in the GUI and the basis for the
		// level's medal thresholds.
		avaliableCollectables = FindObjectsOfType(typeof(ConsumableBreadcrumb)).Length;
		thisLevelContainer.GetCurrentLevel().SetMedalValues(avaliableCollectables);
		thisGuiController.SetCollected(consumablesCollected,avaliableCollectables);
	}
	
	internal void HitTaken(){
		hitsTaken++;
		// The local count feeds this level's medal, while the game-state total is persisted on
		// game over and checked for the achievement.
		myGameState.HitsTaken++;
		GameCenterController.CheckSpecificAchievement(Achievement.AchievementNameEnum.WatchYourSteps,thisLevelContainer,myGameState,null);
	}
	internal void ConsumableCollected(int point){
		consumablesCollected += point;
		// This total rises by one per call whatever point is, so each equality test below matches
		// exactly once as the total passes 50 and 400.
		myGameState.StarsCollectedCombined++;
		if(myGameState.StarsCollectedCombined == 50){
			GameCenterController.CheckSpecificAchievement(Achievement.AchievementNameEnum.YouAreWhatYouEat, thisLevelContainer, myGameState,null);
		}else if(myGameState.StarsCollectedCombined == 400){
			GameCenterController.CheckSpecificAchievement(Achievement.AchievementNameEnum.StarBound, thisLevelContainer, myGameState,null);
		}
		combinedConsumablesCollected += point;
		thisGuiController.SetCollected(consumablesCollected,avaliableCollectables);
	}

	internal void GameOverLost() {
		float waitTime = 2.0f;
		// The wait runs as a coroutine, so the totals below are saved immediately, before the menu
		// scene loads.
		StartCoroutine(waitTillOver(waitTime));
		GameStateController.SetHitsTaken(myGameState.HitsTaken);
		GameStateController.SetCollectedStars(myGameState.StarsCollectedCombined);
	}
	internal void GameOverWon(Transform gotoTrans, float animTime, LevelComplete lvlCompleteScript) {
		float newTimeScale = 1f;
		// The player's animation runs animTime plus one second; for example, animTime 3 gives 4 s.
		playerObj.DoLevelComplete(gotoTrans.position, animTime + newTimeScale,lvlCompleteScript);
		GameoverWonHelper(animTime, newTimeScale);
	}
	internal void GameOverWon(Transform gotoTrans, float animTime, LevelCompleteFinal lvlCompleteScript) {
		float newTimeScale = 1f;
		playerObj.DoLevelComplete(gotoTrans.position, animTime + newTimeScale,lvlCompleteScript);
		GameoverWonHelper(animTime, newTimeScale);
	}
	private void GameoverWonHelper (float animTime, float newTimeScale){
		Joystick joystickScript = (Joystick)FindObjectOfType(typeof(Joystick));
                if (joystickScript) {
                    joystickScript.Deactivate();
                }

		// Physics step and time scale are set before the wait is computed, because that wait is
		// expressed in scaled time.
		Time.fixedDeltaTime = 0.01f;
		Time.timeScale = newTimeScale;
		// Panels wait for the animation plus 4 s: with animTime 3 and scale 1,
		// BringInFinalStarsPanel pauses 7 s.
		setGameStateValues(ref myGameState,( animTime * newTimeScale )+ (4.0f * newTimeScale));
		GameStateController.SetHitsTaken(myGameState.HitsTaken);
		GameStateController.SetCollectedStars(myGameState.StarsCollectedCombined);
	}

	private void setGameStateValues(ref GameState _gameState, float waitTime){
		LevelInfo thisLevel = thisLevelContainer.GetCurrentLevel();
		LevelState thisLevelState = new LevelState();
		// The medal comes from time since level load, total pickups and hits taken in this level.
		MedalInfo thisMedalInfo = thisLevelContainer.GetMedalInfo(Time.timeSinceLevelLoad, combinedConsumablesCollected, hitsTaken); 
		thisLevelState.IsCompleted = true;
		thisLevelState.levelEnum = thisLevel.levelName;
		thisLevelState.medalInfo = thisMedalInfo;
		thisLevelState.Score = calcScore(thisLevel,thisMedalInfo,Time.timeSinceLevelLoad);
		thisLevelState.CompleteTime = Mathf.RoundToInt(Time.timeSinceLevelLoad);
		SubMenuGameOver thisGameOverMenu = thisSpawnController.SubMenuGameOverObject;
		if(!GameStateController.WasStartedFromChallenge){
			GameEnums.LevelEnum nextLvlEnum;
			// An out parameter is always assigned, so NextScene.scene below receives a level name
			// even when nothing is unlocked.
			if(thisLevel.GetLevelToUnlock(out nextLvlEnum)){
				_gameState.UnlockScene(nextLvlEnum);
			}
			thisGameOverMenu.NextScene.scene = nextLvlEnum.ToString();
		}

		// Bring in GUI
		if(!GameStateController.WasStartedFromChallenge){
			thisGuiController.BringIn(GuiController.UIManagerEnum.GameUI,UIPanelManager.MENU_DIRECTION.Backwards);
		}

		// The coroutine keeps this LevelState; it is only saved through GameStateController once
		// the stars panel appears.
		StartCoroutine(BringInFinalStarsPanel(waitTime,thisGameOverMenu,thisLevelState, _gameState));
	}
	private int calcScore(LevelInfo currentLevel, MedalInfo myMedalInfo, float timeSpend){
		float goldTime = currentLevel.GetGoldTime();
		// Example: gold time 30 and 60 s taken gives 5000 * 0.5 = 2500. Adding a gold pickups
		// medal (10000) and a silver time medal (5000) gives 17500. timeSpend must be above zero.
		float timeSolved = (timeScore*(goldTime/timeSpend));
		int medalScoring = (getMedalScore(myMedalInfo.Pickups) + getMedalScore(myMedalInfo.Time));
		int scorePoints = (int)timeSolved + medalScoring;
		// The parts are also kept in levelScores so GetLevelScores can show the breakdown.
		levelScores.TimeBonusScore = (int)timeSolved;
		levelScores.TimeScore = getMedalScore(myMedalInfo.Time);
		levelScores.PickupsScore = getMedalScore(myMedalInfo.Pickups);
		return scorePoints;
	}
	private int getMedalScore(MedalInfo.medalEnum medalEnum){
		if(medalEnum == MedalInfo.medalEnum.GOLD){
			return scoreGold;
		}else if(medalEnum == MedalInfo.medalEnum.SILVER){
			return scoreSilver;
		}else{
			return scoreBronze;
		}
	}

	private IEnumerator BringInFinalStarsPanel(float waitTime,SubMenuGameOver gameOverMenu, LevelState thisLevelState, GameState gameState){
		// Waits waitTime, fades in menu music, then waits one more second before showing anything.
		yield return new WaitForSeconds(waitTime);

		thisAudioController.FadeinAudio(MusicEnum.Menu, 1.0f,1.0f,false,true);

		float NextPanelWait = 2.0f;
		yield return new WaitForSeconds(1); // Wait for player to stop soaring
		if(!GameStateController.WasStartedFromChallenge){
			thisGuiController.BringIn(GuiController.UIManagerEnum.LevelCompleteStarPanel,UIPanelManager.MENU_DIRECTION.Forwards);
			gameOverMenu.StarsPanel.PlayMedalSound();
			gameOverMenu.StarsPanel.PlayMedalAnim(thisLevelState.medalInfo.Pickups);
			gameOverMenu.SetGameOverGUI(GameStateController.myGameState, thisLevelState);
			// The level state is saved before the achievement report and the dictionary refresh,
			// which both read stored game state.
			GameStateController.SetLevelState(thisLevelState,true);
			
			GameCenterController.LevelComplete(gameState, thisLevelState);
			LevelContainer myLevelContainer = thisSpawnController.LevelContainerObject;
			List<LevelInfo> levelInfos = myLevelContainer.Levels;
			GameStateController.myGameState.UpdateDicts(levelInfos);
			
			// Starts the rest of the chain: the time panel after 2 s, then the score panel and
			// then the pop-up, each after a further 2 s.
			StartCoroutine(BringInFinalTimePanel(NextPanelWait,gameOverMenu, thisLevelState, gameState));
		}else{
			// challenge completed
			CrystalUnityBasic.Instance.PostChallengeResultForLastChallenge(thisLevelState.Score,true);
			GameStateController.PostChallenge();
			// Clears the incoming challenge and the flag so the next level start runs in normal
			// mode.
			CrystalUnityBasic.Instance.iLastIncomingChallenge = string.Empty;
			GameStateController.WasStartedFromChallenge = false;
			if(GameStateController.GetFreeVersion()){
				Application.LoadLevel(GameEnums.LevelEnum.MenuFree.ToString());
			}else{
				Application.LoadLevel(GameEnums.LevelEnum.Menu.ToString());
			}
			
			
		}
	}
	private IEnumerator BringInFinalTimePanel(float NextPanelWait,SubMenuGameOver gameOverMenu, LevelState thisLevelState, GameState gameState){
		yield return new WaitForSeconds(NextPanelWait); // Wait for Stars Anim to complete
		thisGuiController.BringIn(GuiController.UIManagerEnum.LevelCompleteTimePanel,UIPanelManager.MENU_DIRECTION.Forwards);
		gameOverMenu.TimePanel.PlayMedalSound();
		gameOverMenu.TimePanel.PlayMedalAnim(thisLevelState.medalInfo.Time);
		StartCoroutine(BringInFinalScorePanel(NextPanelWait,thisLevelState, gameState));
	}

	private IEnumerator BringInFinalScorePanel(float NextPanelWait,LevelState thisLevelState, GameState gameState){
		yield return new WaitForSeconds(NextPanelWait);
		thisGuiController.BringIn(GuiController.UIManagerEnum.LevelCompleteScorePanel,UIPanelManager.MENU_DIRECTION.Forwards);
		// Found by a scene search rather than passed in; the score panel animates for half the
		// wait, 1 s.
		SubMenuGameOver gameOverMenu = (SubMenuGameOver)FindObjectOfType(typeof(SubMenuGameOver));
		gameOverMenu.ScorePanel.Initiate(NextPanelWait/2.0f);
		StartCoroutine(BringInFinalPopUpPanel(NextPanelWait,thisLevelState, gameState));
	}

	private IEnumerator BringInFinalPopUpPanel(float waitTime, LevelState thisLevelState, GameState gameState){
		yield return new WaitForSeconds(waitTime);
		thisGuiController.BringIn(GuiController.UIManagerEnum.LevelCompletePopUpPanel,UIPanelManager.MENU_DIRECTION.Forwards);
	}
	private IEnumerator waitTillOver(float waitTime){
		yield return new WaitForSeconds(waitTime);
		// The free version has its own menu scene.
		if(GameStateController.GetFreeVersion()){
			Application.LoadLevel(GameEnums.LevelEnum.MenuFree.ToString());
		}else{
			Application.LoadLevel(GameEnums.LevelEnum.Menu.ToString());
		}
	}
	
	internal void ShieldLost(){
		shieldsLost++;
	}
	/// <summary>
	/// Returns the combined pickup points, not the count reset in Start.
	/// </summary>
	internal int GetConsumablesCollected(){
		return this.combinedConsumablesCollected;
	}
	internal int GetHitsTaken(){
		return this.hitsTaken;
	}
	internal ScoreStruct GetLevelScores(){
		return this.levelScores;
	}

}
