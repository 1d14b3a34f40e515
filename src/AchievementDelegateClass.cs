/*
 * Holds the static pass/fail checks that Achievement wires to its enum values, each taking the
 * whole game state and the level just played. Counting checks walk gameState.levelStates, medal
 * checks compare medalInfo against GOLD, and threshold checks read totals on GameState; several
 * return false whatever the state.
 */
using UnityEngine;

public class AchievementDelegateClass {

	/// <summary>
	/// Counts completed levels across all of gameState.levelStates. With 10 completed, this passes
	/// at 7 while checkWorkWork (14) and checkAlmostThere (21) still fail.
	/// </summary>
	public static bool checkBabySteps(GameState gameState, LevelState currentLevelState)
	{
		int LevelsCompleted = 0;
		
		foreach (LevelState thisLevelState in gameState.levelStates)
		{
			if(thisLevelState.IsCompleted){
				LevelsCompleted++;
			}
		}
		if(LevelsCompleted >= 7){
			return true;
		}
		return false;
		
	}
	
	public static bool checkWorkWork(GameState gameState, LevelState currentLevelState)
	{
		int LevelsCompleted = 0;
		
		foreach (LevelState thisLevelState in gameState.levelStates)
		{
			if(thisLevelState.IsCompleted){
				LevelsCompleted++;
			}
		}
	
		if(LevelsCompleted >= 14){
			return true;
		}
		return false;
	}
	
	public static bool checkAlmostThere(GameState gameState, LevelState currentLevelState)
	{
		int LevelsCompleted = 0;
		
		foreach (LevelState thisLevelState in gameState.levelStates)
		{
			if(thisLevelState.IsCompleted){
				LevelsCompleted++;
			}
		}
		
		if(LevelsCompleted >= 21){
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Passes only if every season 1 level is completed. With no season 1 levels the loop never
	/// returns false, so the check passes.
	/// </summary>
	public static bool checkFairySavior(GameState gameState, LevelState currentLevelState)
	{
		foreach (LevelState thisLevelState in gameState.levelStates)
		{
			if(thisLevelState.Season == 1 ){
				
				if(!thisLevelState.IsCompleted){
					return false;
				}
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// Reads only currentLevelState, so it needs a non-null level. Gold in either pickups or time
	/// is enough here, whereas checkItsAllGood needs both.
	/// </summary>
	public static bool checkGoneGold(GameState gameState, LevelState currentLevelState)
	{
		
		if(currentLevelState.medalInfo.Pickups == MedalInfo.medalEnum.GOLD){
			return true;
		}
		 
		if(currentLevelState.medalInfo.Time == MedalInfo.medalEnum.GOLD){
			return true;
		}
		
		return false;
	}
	
	public static bool checkItsAllGood(GameState gameState, LevelState currentLevelState)
	{
		
		if(currentLevelState.medalInfo.Pickups == MedalInfo.medalEnum.GOLD && currentLevelState.medalInfo.Time == MedalInfo.medalEnum.GOLD){
			return true;
		}
	
		return false;
		
	}
	
	/// <summary>
	/// Relies on medalEnum order: any value declared before GOLD counts as below it and fails the
	/// level. Levels of other seasons are skipped.
	/// </summary>
	public static bool checkSolidGold(GameState gameState, LevelState currentLevelState)
	{
		
		foreach (LevelState thisLevelState in gameState.levelStates)
		{
			if(thisLevelState.Season ==1){
				if(thisLevelState.medalInfo.Pickups < MedalInfo.medalEnum.GOLD || thisLevelState.medalInfo.Time < MedalInfo.medalEnum.GOLD){
					return false;
				}
			}
		}

		// Runs on every successful check, not only the first, because Achievement calls the check
		// again each time it is evaluated.
		GameStateController.SetIAPState(1, ShopItem.IAPType.superharry, GameEnums.PlayerPrefEnum.SuperHarry );
		
		
		return true;
		
	}
	
	public static bool checkWatchYourSteps(GameState gameState, LevelState currentLevelState)
	{
		// HitsTaken is a running total on GameState; the check passes once it reaches 10.
		if(gameState.HitsTaken >= 10){
			return true;
		}
		return false;
	}
	
	public static bool checkNobodyCallsMeChicken(GameState gameState, LevelState currentLevelState)
	{
		return false;
	}
	
	
	public static bool checkOpenSesame(GameState gameState, LevelState currentLevelState)
	{
		return false;
	}
	
	public static bool checkGettingChilly(GameState gameState, LevelState currentLevelState)
	{
		return false;
	}
	
	public static bool checkTheNinthCircle(GameState gameState, LevelState currentLevelState)
	{
		return false;
	}
	
	public static bool checkStarBound(GameState gameState, LevelState currentLevelState)
	{
		// Both star checks read the same combined total: 50 passes checkYouAreWhatYouEat and 400
		// passes this one.
		if(gameState.StarsCollectedCombined >= 400){
			return true;
		}
		return false;
	}
	
	public static bool checkYouAreWhatYouEat(GameState gameState, LevelState currentLevelState)
	{
		if(gameState.StarsCollectedCombined >= 50){
			return true;
		}
		return false;
	}
	
	public static bool checkTreasureHunter(GameState gameState, LevelState currentLevelState)
	{
		return false;
	
	}
	
	public static bool checkGottaGetEmAll(GameState gameState, LevelState currentLevelState)
	{
		return false;
	}
	
	public static bool checkYouSpinMeBaby(GameState gameState, LevelState currentLevelState)
	{
		return false;
	}
	
	public static bool checkWhyDidIitHaveToBeRobots(GameState gameState, LevelState currentLevelState)
	{
		return false;
	
	}
	
	public static bool checkCompanionBarrel(GameState gameState, LevelState currentLevelState)
	{
		return false;
	}
	
	public static bool checkTheCenterOFTheEarth(GameState gameState, LevelState currentLevelState)
	{
		return false;
	}
	
	public static bool checkShakeNBake(GameState gameState, LevelState currentLevelState)
	{
		return false;
	}

}
