/*
 * Links each achievement value to a static check in AchievementDelegateClass and posts the
 * achievement when that check passes. The full constructor stores the metadata and picks the
 * check. CheckAchievement runs the check against the given states, posts through CrystalUnityBasic
 * when GameStateController.GetCrystal() is true, and on first success marks the saved
 * AchievementState completed and stores it back. The parameterless constructor assigns no check.
 */
using System;
using UnityEngine;

public class Achievement  {

	/// <summary>
	/// Each member needs a matching branch in setAchivementDelegate; a value without one makes the
	/// full constructor throw.
	/// </summary>
	public enum AchievementNameEnum
	{
		GettingChilly,
		TheNinthCircle,
		GoneGold,
		ItsAllGood,
		SolidGold,
		WatchYourSteps,
		BabySteps,
		WorkWork,
		AlmostThere,
		FairySavior,
		NobodyCallsMeChicken,
		YouAreWhatYouEat,
		StarBound,
		OpenSesame,
		TreasureHunter,
		GottaGetEmAll,
		CompanionBarrel,
		TheCenterOFTheEarth,
		ShakeNBake,
		YouSpinMeBaby,
		WhyDidIitHaveToBeRobots 
		
	}

	public AchievementNameEnum AchievementEnum;
	public string Name;
	public int Points;
	public string Description;
	/// <summary>
	/// Set only when this instance completes the achievement, so it starts false even if the saved
	/// state is already completed.
	/// </summary>
	public bool isCompleted =false;
	
	
	/// <summary>
	/// Chosen once in the full constructor and never reassigned.
	/// </summary>
	private AchievementDelegate myCheckAchievementDelegate;
	public uint AchievementId;
	
	
	private AchievementNameEnum achievementNameEnum;

	
	
	public Achievement(){
		Debug.Log("Default Achievement Constructor called");
	}
	
	public Achievement (AchievementNameEnum _AchievementEnum, string _Name, int _Points, string _Description, uint _achId){
		
		AchievementEnum = _AchievementEnum;
		Name = _Name;
		Points = _Points;
		Description = _Description;
		// Must come after the AchievementEnum assignment above, because setAchivementDelegate
		// branches on that field rather than on its argument.
		this.myCheckAchievementDelegate = setAchivementDelegate(_AchievementEnum);
		AchievementId = _achId;
	}
	
	
	/// <summary>
	/// Tests the enum against each value in turn and returns at the first match. A value with no
	/// branch reaches the final else and throws, with the value in the message.
	/// </summary>
	private AchievementDelegate setAchivementDelegate(AchievementNameEnum _AchievementEnum){
		
		if(AchievementEnum == AchievementNameEnum.GoneGold){
			return new AchievementDelegate(AchievementDelegateClass.checkGoneGold);
		}
		if(AchievementEnum == AchievementNameEnum.ItsAllGood){
			return new AchievementDelegate(AchievementDelegateClass.checkItsAllGood);
		}
		if(AchievementEnum == AchievementNameEnum.SolidGold){
			return new AchievementDelegate(AchievementDelegateClass.checkSolidGold);
		}
		if(AchievementEnum == AchievementNameEnum.BabySteps){
			return new AchievementDelegate(AchievementDelegateClass.checkBabySteps);
		}
		if(AchievementEnum == AchievementNameEnum.WorkWork){
			return new AchievementDelegate(AchievementDelegateClass.checkWorkWork);
		}
		if(AchievementEnum == AchievementNameEnum.AlmostThere){
			return new AchievementDelegate(AchievementDelegateClass.checkAlmostThere);
		}
		if(AchievementEnum == AchievementNameEnum.FairySavior){
			return new AchievementDelegate(AchievementDelegateClass.checkFairySavior);
		}
		if(AchievementEnum == AchievementNameEnum.WatchYourSteps){
			return new AchievementDelegate(AchievementDelegateClass.checkWatchYourSteps);
		}
		if(AchievementEnum == AchievementNameEnum.NobodyCallsMeChicken){
			return new AchievementDelegate(AchievementDelegateClass.checkNobodyCallsMeChicken);
		}
		if(AchievementEnum == AchievementNameEnum.YouAreWhatYouEat){
			return new AchievementDelegate(AchievementDelegateClass.checkYouAreWhatYouEat);
		}
		if(AchievementEnum == AchievementNameEnum.StarBound){
			return new AchievementDelegate(AchievementDelegateClass.checkStarBound);
		}
		if(AchievementEnum == AchievementNameEnum.OpenSesame){
			return new AchievementDelegate(AchievementDelegateClass.checkOpenSesame);
		}
		if(AchievementEnum == AchievementNameEnum.GettingChilly){
			return new AchievementDelegate(AchievementDelegateClass.checkGettingChilly);
		}
		if(AchievementEnum == AchievementNameEnum.TheNinthCircle){
			return new AchievementDelegate(AchievementDelegateClass.checkTheNinthCircle);
		}
		if(AchievementEnum == AchievementNameEnum.TreasureHunter){
			return new AchievementDelegate(AchievementDelegateClass.checkTreasureHunter);
		}
		if(AchievementEnum == AchievementNameEnum.GottaGetEmAll){
			return new AchievementDelegate(AchievementDelegateClass.checkGottaGetEmAll);
		}
		if(AchievementEnum == AchievementNameEnum.YouSpinMeBaby){
			return new AchievementDelegate(AchievementDelegateClass.checkYouSpinMeBaby);
		}
		if(AchievementEnum == AchievementNameEnum.WhyDidIitHaveToBeRobots){
			return new AchievementDelegate(AchievementDelegateClass.checkWhyDidIitHaveToBeRobots);
		}
		if(AchievementEnum == AchievementNameEnum.CompanionBarrel){
			return new AchievementDelegate(AchievementDelegateClass.checkCompanionBarrel);
		}
		if(AchievementEnum == AchievementNameEnum.TheCenterOFTheEarth){
			return new AchievementDelegate(AchievementDelegateClass.checkTheCenterOFTheEarth);
		}
		if(AchievementEnum == AchievementNameEnum.ShakeNBake){
			return new AchievementDelegate(AchievementDelegateClass.checkShakeNBake);
		}
		else{
			throw new Exception( this.AchievementEnum + " IS NOT INCOORPORATED");
		}
	}
	
	
	public void CheckAchievement (GameState gameState, LevelState currentLevelState){
		// Read before running the check, so the completion flag shows the saved state as it was
		// before this call.
		AchievementState achState = gameState.GetAchievementState (AchievementEnum);
		
		// The post happens on every passing check, even when already completed; only the save
		// below is limited to the first success.
		if(myCheckAchievementDelegate(gameState, currentLevelState)){		

			postAchievement();
			if(!achState.IsCompleted){
				SetAchievementValues (achState);
			}
		}
	}
	
	
	/// <summary>
	/// Updates both the saved state object and this instance's flag, then passes the state to
	/// GameStateController to store.
	/// </summary>
	private void SetAchievementValues(AchievementState currentAchievementState){
		currentAchievementState.IsCompleted =true;
		isCompleted = true;
		GameStateController.SetAchievementState (currentAchievementState);
	}
	
	/// <summary>
	/// Posts without running the check or touching saved state.
	/// </summary>
	internal void CompleteAchievement ()
	{
		postAchievement();
	}
	
	private void postAchievement(){
		if (GameStateController.GetCrystal ()) {
						CrystalUnityBasic.Instance.PostAchievement (this.AchievementId.ToString (), true, this.Description, false, this.AchievementId.ToString ());
				}
	}

	internal void CheckAchievement ()
	{
		
		// Passes null for both states, so it suits only checks that read neither argument, and it
		// never saves completion.
		if(myCheckAchievementDelegate(null, null)){
			postAchievement();
		}
	}
}
