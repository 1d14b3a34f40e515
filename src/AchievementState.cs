/// <summary>
/// Saved completion flag for one achievement, keyed by its enum value.
/// </summary>
public class AchievementState {
	public Achievement.AchievementNameEnum AchievementEnum;
	public bool IsCompleted;
	
	
	public AchievementState(Achievement.AchievementNameEnum _achievementEnum){
		AchievementEnum = _achievementEnum;
	}
	
	public AchievementState(){
		
	}
}
