/*
 * Saved progress: hits taken, combined stars, and lists of per-level and per-achievement state,
 * plus dictionaries keyed by enum that are built from those lists. UpdateDicts must run after the
 * lists are filled, because level lookup otherwise falls back to a linear search and achievement
 * lookup has no fallback. Scores are summed over every level, or over only the levels that
 * GameStateController returns for a leaderboard part.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GameState  {
	
	public int HitsTaken;
	public int StarsCollectedCombined;
	[SerializeField] public List<LevelState> levelStates  = new List<LevelState>();
	public List<AchievementState> achievementStates = new List<AchievementState>();

	/// <summary>
	/// These lookup caches are rebuilt from the lists, not filled on their own.
	/// </summary>
	Dictionary<GameEnums.LevelEnum, LevelState> levelDict = new Dictionary<GameEnums.LevelEnum,LevelState>();
	Dictionary<Achievement.AchievementNameEnum, AchievementState> achivementDict = new Dictionary<Achievement.AchievementNameEnum,AchievementState>();

	public LevelState GetLevelState(GameEnums.LevelEnum levelEnum){
		try {
			return levelDict[levelEnum];
		}
		catch {
			// Any failure of the dictionary read, such as a missing key, falls through to a search
			// of the list. That search returns null when no state has the level.
			return levelStates.Find(ls => ls.levelEnum == levelEnum);
		}

	}
	public AchievementState GetAchievementState(Achievement.AchievementNameEnum achievementEnum){
		// Throws if InitAchievementDictionary has not run or the achievement is absent.
		return achivementDict[achievementEnum];

	}

	internal void InitLevelDictionary (List<LevelInfo> levelInfos)
	{
		Debug.Log("INITIALIZE LEVELDICTIONARY");
		
		levelDict.Clear();
		for (int i = 0; i < levelInfos.Count; i++) {	
			// Pairs entries by index, so levelStates must follow the order of levelInfos and be at
			// least as long. A repeated levelName makes Add throw.
			levelDict.Add(levelInfos[i].levelName, levelStates[i]);
		}
		
	}

	internal void InitAchievementDictionary ()
	{
			achivementDict.Clear();
		for (int i = 0; i < achievementStates.Count; i++) {	
			// A repeated AchievementEnum makes Add throw and leaves the dictionary partly filled.
			achivementDict.Add(achievementStates[i].AchievementEnum, achievementStates[i]);
		}
	}
	internal void UpdateDicts (List<LevelInfo> levelInfos)
	{
		InitLevelDictionary(levelInfos);
		InitAchievementDictionary();
	}

	internal void UnlockScene (GameEnums.LevelEnum levelToUnlock)
	{
		
		LevelState myState =  GetLevelState(levelToUnlock);
		// If GetLevelState found nothing, myState is null here and this line throws.
		myState.IsEnabled = true;
		GameStateController.SetLevelState(myState, false);
	}

	internal int GetCombinedScore ()
	{
		int Score = 0;
		foreach (LevelState lvlState in levelStates) {
			Score += lvlState.Score;
		}
		return Score;
	}
	internal int GetCombinedScoreForPart (GameEnums.LeaderBoardEnum leaderBoardEnum)
	{
		List<GameEnums.LevelEnum> relevantLevels = GameStateController.GetRelevantLevels(leaderBoardEnum);
		int Score = 0;
		foreach (LevelState lvlState in levelStates) {
			// With levels scored 10, 20 and 30 and only the first two relevant, the result is 30.
			if (relevantLevels.Contains(lvlState.levelEnum))
				Score += lvlState.Score;
		}
		return Score;
	}
}
