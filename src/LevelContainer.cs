/*
 * Holds the game's catalogue of levels, achievements, leaderboard identifiers and challenge
 * identifiers, built in code on Awake and then registered with SpawnController. The four initiate
 * methods fill the collections, and ResetLevelContainer swaps in empty collections and reruns
 * them, which also rebuilds the level list for whichever free or full mode GameStateController
 * reports at that moment. LevelInfo carries a level's gold time, unlock target, season and
 * leaderboard group, and grades a run into a MedalInfo once SetMedalValues has supplied the silver
 * and pickup thresholds. GetCurrentLevel must succeed before GetMedalInfo, because it caches the
 * matched LevelInfo that grading uses. LevelState is a plain per-level progress record that holds
 * a MedalInfo.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelContainer : MonoBehaviour {

    /// <summary>
    /// Set only by GetCurrentLevel; stays null until a scene name has matched, and GetMedalInfo
    /// reads it without checking.
    /// </summary>
    LevelInfo currentLevel;
    /// <summary>
    /// Kept in insertion order: GetRelevantLevelInfo returns levels in this order, and lookups stop
    /// at the first match.
    /// </summary>
    List<LevelInfo> levels = new List<LevelInfo>();
    List<Achievement> achievements = new List<Achievement>();
    /// <summary>
    /// Maps a challenge identifier string to the level it plays; keys must be unique because
    /// Dictionary.Add throws on a duplicate.
    /// </summary>
    Dictionary<string, GameEnums.LevelEnum> challengeLevels = new Dictionary<string, GameEnums.LevelEnum>();
    Dictionary<GameEnums.LeaderBoardEnum, string> leaderBoardDict = new Dictionary<GameEnums.LeaderBoardEnum, string>();

    /// <summary>
    /// The tables are filled before the container is registered with SpawnController, so it is
    /// handed over already populated.
    /// </summary>
    void Awake() {
        initiateLeaderboardList();
        initiateLevels();
        initiateAchievements();
        initiateChallenges();
        SpawnController.ThisSpawnController.Register(this);
    }
    /// <summary>
    /// Fresh collections are needed before rerunning the initiate methods: Dictionary.Add would
    /// throw ArgumentException on the keys already present, and the lists would gain duplicate
    /// entries. References taken earlier from Levels or Achievements keep pointing at the old
    /// lists.
    /// </summary>
    public void ResetLevelContainer() {
        levels = new List<LevelInfo>();
        achievements = new List<Achievement>();
        challengeLevels = new Dictionary<string, GameEnums.LevelEnum>();
        leaderBoardDict = new Dictionary<GameEnums.LeaderBoardEnum, string>();
        initiateLeaderboardList();
        initiateLevels();
        initiateAchievements();
        initiateChallenges();
    }
    /// <summary>
    /// Matches the active scene against each level enum's ToString(), so a scene must be named
    /// exactly like its enum member; scene Level_s01e03 matches LevelEnum.Level_s01e03. On success
    /// the level is cached in currentLevel. With no match it logs, returns null and leaves
    /// currentLevel as it was. In the free version only the first seven levels exist, so later
    /// scenes return null.
    /// </summary>
    public LevelInfo GetCurrentLevel()
    {
        string scene = Application.loadedLevelName;
        foreach (LevelInfo lvl in levels)
        {
            if (scene == lvl.levelName.ToString())
            {
                currentLevel = lvl;
                return lvl;
            }
        }
        Debug.Log("Couldnt load levelinfo, most likely it was not added in initiate");
        return null;
    }

    /// <summary>
    /// Unlike GetCurrentLevel, this throws instead of returning null; in the free version asking
    /// for Level_s01e08 or any later level throws.
    /// </summary>
    public LevelInfo GetLevelInfo(GameEnums.LevelEnum _lvlEnum)
    {
        foreach (LevelInfo lvl in levels)
        {
            if (_lvlEnum == lvl.levelName)
            {
                return lvl;
            }
        }
        throw new System.Exception("No such Enum");
    }

    /// <summary>
    /// Delegates to the LevelInfo cached by the last successful GetCurrentLevel call; before any
    /// such call currentLevel is null and this throws NullReferenceException.
    /// </summary>
    public MedalInfo GetMedalInfo(float _timeSpend, int _pickups, int _hitsTaken)
    {

        MedalInfo medalInfo = currentLevel.GetMedalInfo(_timeSpend, _pickups, _hitsTaken);
        return medalInfo;
    }
    /// <summary>
    /// Only Overall and the four Season 1 parts are mapped, so GetLeaderboardString throws
    /// KeyNotFoundException for any other LeaderBoardEnum, including Season2Part1.
    /// </summary>
    void initiateLeaderboardList() {
        leaderBoardDict.Add(GameEnums.LeaderBoardEnum.Overall, "1686207425");
        leaderBoardDict.Add(GameEnums.LeaderBoardEnum.Season1Part1, "2866894457");
        leaderBoardDict.Add(GameEnums.LeaderBoardEnum.Season1Part2, "2866916810");
        leaderBoardDict.Add(GameEnums.LeaderBoardEnum.Season1Part3, "2866958827");
        leaderBoardDict.Add(GameEnums.LeaderBoardEnum.Season1Part4, "2866974773");
    }
    /// <summary>
    /// Holds one entry for each Season 1 level, s01e01 to s01e28. GetChallengeLevel throws
    /// KeyNotFoundException for an identifier not listed here.
    /// </summary>
    void initiateChallenges()
    {
        challengeLevels.Add("1809818849", GameEnums.LevelEnum.Level_s01e01);
        challengeLevels.Add("1823770564", GameEnums.LevelEnum.Level_s01e02);
        challengeLevels.Add("1823749673", GameEnums.LevelEnum.Level_s01e03);
        challengeLevels.Add("1823830075", GameEnums.LevelEnum.Level_s01e04);
        challengeLevels.Add("1823751678", GameEnums.LevelEnum.Level_s01e05);
        challengeLevels.Add("1823698981", GameEnums.LevelEnum.Level_s01e06);
        challengeLevels.Add("1823700586", GameEnums.LevelEnum.Level_s01e07);
        challengeLevels.Add("1823801361", GameEnums.LevelEnum.Level_s01e08);
        challengeLevels.Add("1823699326", GameEnums.LevelEnum.Level_s01e09);
        challengeLevels.Add("1823784441", GameEnums.LevelEnum.Level_s01e10);
        challengeLevels.Add("2524747303", GameEnums.LevelEnum.Level_s01e11);
        challengeLevels.Add("2524700563", GameEnums.LevelEnum.Level_s01e12);
        challengeLevels.Add("2524726662", GameEnums.LevelEnum.Level_s01e13);
        challengeLevels.Add("2524630934", GameEnums.LevelEnum.Level_s01e14);
        challengeLevels.Add("2524817062", GameEnums.LevelEnum.Level_s01e15);
        challengeLevels.Add("2524625726", GameEnums.LevelEnum.Level_s01e16);
        challengeLevels.Add("2524704935", GameEnums.LevelEnum.Level_s01e17);
        challengeLevels.Add("2524822035", GameEnums.LevelEnum.Level_s01e18);
        challengeLevels.Add("2524678964", GameEnums.LevelEnum.Level_s01e19);
        challengeLevels.Add("2524699791", GameEnums.LevelEnum.Level_s01e20);
        challengeLevels.Add("2524792187", GameEnums.LevelEnum.Level_s01e21);
        challengeLevels.Add("2524753433", GameEnums.LevelEnum.Level_s01e22);
        challengeLevels.Add("2524829042", GameEnums.LevelEnum.Level_s01e23);
        challengeLevels.Add("2524821065", GameEnums.LevelEnum.Level_s01e24);
        challengeLevels.Add("2524760579", GameEnums.LevelEnum.Level_s01e25);
        challengeLevels.Add("2524680958", GameEnums.LevelEnum.Level_s01e26);
        challengeLevels.Add("2524747362", GameEnums.LevelEnum.Level_s01e27);
        challengeLevels.Add("2524817093", GameEnums.LevelEnum.Level_s01e28);
    }
    /// <summary>
    /// The list that is built depends on GameStateController.GetFreeVersion() at call time. The
    /// constructor arguments are level, gold time (compared against the time passed to
    /// GetMedalInfo), the level to unlock, whether to unlock it, season, and leaderboard group.
    /// Each level names the next one as its unlock target, and the last entry of each run uses a
    /// completion value with unlocking switched off.
    /// </summary>
    void initiateLevels()
    {
        if (GameStateController.GetFreeVersion())
        {
            Debug.Log("INITIATE LEVELS FOR FREE DEMO");
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e01, 39f, GameEnums.LevelEnum.Level_s01e02, true, 1, GameEnums.LeaderBoardEnum.Season1Part1));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e02, 39f, GameEnums.LevelEnum.Level_s01e03, true, 1, GameEnums.LeaderBoardEnum.Season1Part1));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e03, 65f, GameEnums.LevelEnum.Level_s01e04, true, 1, GameEnums.LeaderBoardEnum.Season1Part1));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e04, 114f, GameEnums.LevelEnum.Level_s01e05, true, 1, GameEnums.LeaderBoardEnum.Season1Part1));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e05, 72f, GameEnums.LevelEnum.Level_s01e06, true, 1, GameEnums.LeaderBoardEnum.Season1Part1));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e06, 91f, GameEnums.LevelEnum.Level_s01e07, true, 1, GameEnums.LeaderBoardEnum.Season1Part1));
            // The demo ends after seven levels, and its last entry points at DemoComplete with
            // unlocking off.
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e07, 111f, GameEnums.LevelEnum.DemoComplete, false, 1, GameEnums.LeaderBoardEnum.Season1Part1));
        }
        else
        {
            Debug.Log("INITIATE LEVELS FOR FULL GAME");
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e01, 39f, GameEnums.LevelEnum.Level_s01e02, true, 1, GameEnums.LeaderBoardEnum.Season1Part1));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e02, 39f, GameEnums.LevelEnum.Level_s01e03, true, 1, GameEnums.LeaderBoardEnum.Season1Part1));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e03, 65f, GameEnums.LevelEnum.Level_s01e04, true, 1, GameEnums.LeaderBoardEnum.Season1Part1));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e04, 114f, GameEnums.LevelEnum.Level_s01e05, true, 1, GameEnums.LeaderBoardEnum.Season1Part1));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e05, 72f, GameEnums.LevelEnum.Level_s01e06, true, 1, GameEnums.LeaderBoardEnum.Season1Part1));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e06, 91f, GameEnums.LevelEnum.Level_s01e07, true, 1, GameEnums.LeaderBoardEnum.Season1Part1));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e07, 111f, GameEnums.LevelEnum.Level_s01e08, true, 1, GameEnums.LeaderBoardEnum.Season1Part1));

            // Season 1 is split into four leaderboard groups of seven levels each, so
            // GetRelevantLevelInfo(Season1Part2) returns s01e08 to s01e14.
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e08, 98f, GameEnums.LevelEnum.Level_s01e09, true, 1, GameEnums.LeaderBoardEnum.Season1Part2));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e09, 260f, GameEnums.LevelEnum.Level_s01e10, true, 1, GameEnums.LeaderBoardEnum.Season1Part2));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e10, 260f, GameEnums.LevelEnum.Level_s01e11, true, 1, GameEnums.LeaderBoardEnum.Season1Part2));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e11, 169f, GameEnums.LevelEnum.Level_s01e12, true, 1, GameEnums.LeaderBoardEnum.Season1Part2));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e12, 273f, GameEnums.LevelEnum.Level_s01e13, true, 1, GameEnums.LeaderBoardEnum.Season1Part2));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e13, 189f, GameEnums.LevelEnum.Level_s01e14, true, 1, GameEnums.LeaderBoardEnum.Season1Part2));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e14, 189f, GameEnums.LevelEnum.Level_s01e15, true, 1, GameEnums.LeaderBoardEnum.Season1Part2));

            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e15, 234f, GameEnums.LevelEnum.Level_s01e16, true, 1, GameEnums.LeaderBoardEnum.Season1Part3));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e16, 208f, GameEnums.LevelEnum.Level_s01e17, true, 1, GameEnums.LeaderBoardEnum.Season1Part3));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e17, 234f, GameEnums.LevelEnum.Level_s01e18, true, 1, GameEnums.LeaderBoardEnum.Season1Part3));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e18, 202f, GameEnums.LevelEnum.Level_s01e19, true, 1, GameEnums.LeaderBoardEnum.Season1Part3));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e19, 215f, GameEnums.LevelEnum.Level_s01e20, true, 1, GameEnums.LeaderBoardEnum.Season1Part3));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e20, 280f, GameEnums.LevelEnum.Level_s01e21, true, 1, GameEnums.LeaderBoardEnum.Season1Part3));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e21, 286f, GameEnums.LevelEnum.Level_s01e22, true, 1, GameEnums.LeaderBoardEnum.Season1Part3));

            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e22, 176f, GameEnums.LevelEnum.Level_s01e23, true, 1, GameEnums.LeaderBoardEnum.Season1Part4));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e23, 280f, GameEnums.LevelEnum.Level_s01e24, true, 1, GameEnums.LeaderBoardEnum.Season1Part4));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e24, 286f, GameEnums.LevelEnum.Level_s01e25, true, 1, GameEnums.LeaderBoardEnum.Season1Part4));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e25, 195f, GameEnums.LevelEnum.Level_s01e26, true, 1, GameEnums.LeaderBoardEnum.Season1Part4));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e26, 202f, GameEnums.LevelEnum.Level_s01e27, true, 1, GameEnums.LeaderBoardEnum.Season1Part4));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e27, 228f, GameEnums.LevelEnum.Level_s01e28, true, 1, GameEnums.LeaderBoardEnum.Season1Part4));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s01e28, 286f, GameEnums.LevelEnum.S01Complete, false, 1, GameEnums.LeaderBoardEnum.Season1Part4));

            // Season 2 entries use season 2 and the Season2Part1 group, which has no entry in
            // leaderBoardDict; each has a gold time of 1.
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s02e01, 1f, GameEnums.LevelEnum.Level_s02e02, true, 2, GameEnums.LeaderBoardEnum.Season2Part1));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s02e02, 1f, GameEnums.LevelEnum.Level_s02e03, true, 2, GameEnums.LeaderBoardEnum.Season2Part1));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s02e03, 1f, GameEnums.LevelEnum.Level_s02e04, true, 2, GameEnums.LeaderBoardEnum.Season2Part1));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s02e04, 1f, GameEnums.LevelEnum.Level_s02e05, true, 2, GameEnums.LeaderBoardEnum.Season2Part1));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s02e05, 1f, GameEnums.LevelEnum.Level_s02e06, true, 2, GameEnums.LeaderBoardEnum.Season2Part1));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s02e06, 1f, GameEnums.LevelEnum.Level_s02e07, true, 2, GameEnums.LeaderBoardEnum.Season2Part1));
            levels.Add(new LevelInfo(GameEnums.LevelEnum.Level_s02e07, 1f, GameEnums.LevelEnum.S02Complete, false, 2, GameEnums.LeaderBoardEnum.Season2Part1));
        }
    }

    void initiateAchievements() {

        achievements.Add(new Achievement(Achievement.AchievementNameEnum.GoneGold, "GONE GOLD\uFEFF", 5, "GET A SINGLE GOLD MEDAL\uFEFF\uFEFF", 1686212292));
        achievements.Add(new Achievement(Achievement.AchievementNameEnum.ItsAllGood, "ITS ALL GOOD\uFEFF", 5, "GET 2 GOLD MEDALS IN A SINGLE LEVEL", 1686170556));
        achievements.Add(new Achievement(Achievement.AchievementNameEnum.SolidGold, "SOLID GOLD\uFEFF", 5, "GET GOLD MEDALS IN ALL LEVELS IN ALL CATEGORIES\uFEFF", 1686264003));
        achievements.Add(new Achievement(Achievement.AchievementNameEnum.WatchYourSteps, "WATCH YOUR STEPS", 5, "GET HIT 10 TIMES\uFEFF", 1686213118));
        achievements.Add(new Achievement(Achievement.AchievementNameEnum.BabySteps, "BABY STEPS", 5, "COMPLETE 7 LEVELS", 1686259133));
        achievements.Add(new Achievement(Achievement.AchievementNameEnum.WorkWork, "WORK WORK", 5, "COMPLETE 14 LEVELS", 1686133851));
        achievements.Add(new Achievement(Achievement.AchievementNameEnum.AlmostThere, "ALMOST THERE", 5, "COMPLETE 21 LEVELS", 1686216573));
        achievements.Add(new Achievement(Achievement.AchievementNameEnum.FairySavior, "FAIRY SAVIOR", 5, "COMPLETE SEASON 1\uFEFF", 1686265098));
        achievements.Add(new Achievement(Achievement.AchievementNameEnum.NobodyCallsMeChicken, "NOBODY CALLS ME CHICKEN", 5, "COMPLETE A CHALLENGE", 1829833056));
        achievements.Add(new Achievement(Achievement.AchievementNameEnum.YouAreWhatYouEat, "YOU ARE WHAT YOU EAT", 5, "GATHER 50 STARS", 2520396451));
        achievements.Add(new Achievement(Achievement.AchievementNameEnum.StarBound, "STAR BOUND", 5, "GATHER 400 STARS", 2520566103));
        achievements.Add(new Achievement(Achievement.AchievementNameEnum.OpenSesame, "OPEN SESAME", 5, "OPEN YOUR FIRST HATCH", 2520457806));
        achievements.Add(new Achievement(Achievement.AchievementNameEnum.GettingChilly, "GETTING CHILLY", 5, "MOVE THROUGH A WINDAREA", 2520516406));
        achievements.Add(new Achievement(Achievement.AchievementNameEnum.TheNinthCircle, "THE NINTH CIRCLE", 5, "REACH THE LAVA", 2520440958));
        achievements.Add(new Achievement(Achievement.AchievementNameEnum.TreasureHunter, "TREASURE HUNTER", 5, "FIND THE HIDDEN STARS IN LEVEL 4", 2520491463));
        achievements.Add(new Achievement(Achievement.AchievementNameEnum.GottaGetEmAll, "GOTTA GET EM ALL", 5, "FIND THE HIDDEN STARS IN LEVEL 9", 2520534719));
        achievements.Add(new Achievement(Achievement.AchievementNameEnum.CompanionBarrel, "COMPANION BARREL", 5, "ESCORT THE BARREL", 2520421896));
        achievements.Add(new Achievement(Achievement.AchievementNameEnum.TheCenterOFTheEarth, "THE CENTER OF THE EARTH", 5, "GET TO THE CENTER OF THE WORLD", 2520427975));
        achievements.Add(new Achievement(Achievement.AchievementNameEnum.ShakeNBake, "SHAKE N BAKE", 5, "SURVIVE THE LONG HOT WINDTUNNEL", 2520572432));
        achievements.Add(new Achievement(Achievement.AchievementNameEnum.YouSpinMeBaby, "YOU SPIN ME BABY", 5, "GET DIZZY", 2520495521));
        achievements.Add(new Achievement(Achievement.AchievementNameEnum.WhyDidIitHaveToBeRobots, "WHY DID IT HAVE TO BE ROBOTS", 5, "DISCOVER THE ROBOT OVERLORDS", 2520547496));

    }

    /// <summary>
    /// These properties return the live lists, not copies, so callers can change the container's
    /// contents through them.
    /// </summary>
    public List<LevelInfo> Levels { get { return levels; } }

    public List<Achievement> Achievements { get { return achievements; } }

    /// <summary>
    /// Returns the first achievement with that enum value, or the default value of Achievement when
    /// none matches.
    /// </summary>
    public Achievement GetAchievement(Achievement.AchievementNameEnum achievementEnum) {
        return achievements.Find(ach => ach.AchievementEnum == achievementEnum);
    }

    internal GameEnums.LevelEnum GetChallengeLevel(string challengeId) {
        return challengeLevels[challengeId];
    }

    /// <summary>
    /// Collects the enums of levels whose Leaderboard equals the given group, in list order. The
    /// list is empty when nothing matches, for example Season1Part2 in the free version.
    /// </summary>
    internal List<GameEnums.LevelEnum> GetRelevantLevelInfo(GameEnums.LeaderBoardEnum leaderBoardEnum) {
        List<GameEnums.LevelEnum> lvlList = new List<GameEnums.LevelEnum>();
        foreach (LevelInfo lvl in levels) {
            if (lvl.Leaderboard == leaderBoardEnum) {
                lvlList.Add(lvl.levelName);
            }
        }
        return lvlList;
    }

    internal string GetLeaderboardString(GameEnums.LeaderBoardEnum leaderBoardEnum) {
        return leaderBoardDict[leaderBoardEnum];
    }
}

/// <summary>
/// Per-level data. The constructor sets only the gold time, unlock data, season and leaderboard, so
/// silverTime and both pickup thresholds stay 0 until SetMedalValues is called.
/// </summary>
public class LevelInfo
{
    public GameEnums.LevelEnum levelName;
    string leaderBoardId;
    float goldTime;
    float silverTime;
    int goldPickups;
    int silverPickups;
    GameEnums.LevelEnum levelToUnlock;
    bool shouldUnlockNewLevel;
    public int Season;

    public GameEnums.LeaderBoardEnum Leaderboard;


    public LevelInfo (GameEnums.LevelEnum _levelName, float _goldTime, GameEnums.LevelEnum _levelToUnlock, bool _shouldUnlockNewLevel, int _season, GameEnums.LeaderBoardEnum _leaderboard)
    {
        levelName = _levelName;
        goldTime = _goldTime;
        levelToUnlock = _levelToUnlock;
        shouldUnlockNewLevel = _shouldUnlockNewLevel;
        Season = _season;
        Leaderboard = _leaderboard;
    }

    /// <summary>
    /// The out value is always written, even when the method returns false; only the return value
    /// says whether to unlock it.
    /// </summary>
    public bool GetLevelToUnlock(out GameEnums.LevelEnum _levelToUnlock)
    {
        _levelToUnlock = levelToUnlock;
        if (shouldUnlockNewLevel)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Grades time and pickups independently. Thresholds are inclusive, and the result is never
    /// NONE. With goldTime 39 and silverTime 46.8, a time of 39 gives GOLD, 40 gives SILVER and 50
    /// gives BRONZE. With goldPickups 10 and silverPickups 6, 10 pickups give GOLD, 7 give SILVER
    /// and 5 give BRONZE. Before SetMedalValues, any time above goldTime grades BRONZE and any
    /// non-negative pickup count grades GOLD, since the other thresholds are 0.
    /// </summary>
    public MedalInfo GetMedalInfo(float _timeSpend, int _pickups, int _hitsTaken)
    {
        MedalInfo medalInfo = new MedalInfo();
        if (_timeSpend <= goldTime)
        {
            medalInfo.Time = MedalInfo.medalEnum.GOLD;
        }
        else if (_timeSpend <= silverTime)
        {
            medalInfo.Time = MedalInfo.medalEnum.SILVER;
        }
        else
        {
            medalInfo.Time = MedalInfo.medalEnum.BRONZE;
        }

        if (_pickups >= goldPickups)
        {
            medalInfo.Pickups = MedalInfo.medalEnum.GOLD;
        }
        else if (_pickups >= silverPickups)
        {
            medalInfo.Pickups = MedalInfo.medalEnum.SILVER;
        }
        else
        {
            medalInfo.Pickups = MedalInfo.medalEnum.BRONZE;
        }
        return medalInfo;
    }

    public float GetGoldTime() {
        return goldTime;
    }

    internal int GetGoldPickups() {
        return goldPickups;
    }

    internal string GetLeaderBoardId() {
        return leaderBoardId;
    }

    /// <summary>
    /// Derives the remaining thresholds. Gold pickups equal all collectables, silver pickups are a
    /// third (integer division) times two, and silver time is 20 percent above gold. For 10
    /// collectables and goldTime 39: goldPickups 10, silverPickups (10/3)*2 = 6, silverTime 46.8.
    /// For 2 collectables silverPickups is 0.
    /// </summary>
    internal void SetMedalValues(int avaliableCollectables)
    {
        goldPickups = avaliableCollectables;
        silverPickups = (avaliableCollectables / 3) * 2;
        silverTime = goldTime * 1.2f;
        Debug.Log("Goldtime is: " + goldTime + ", and silvertime is: " + silverTime);
    }
}

/// <summary>
/// Mutable progress record for one level; the parameterless constructor keeps the defaults of level
/// Self and season 1.
/// </summary>
public class LevelState
{
    public bool IsEnabled = false;
    public bool IsCompleted = false;
    public int Score = 0;
    public float CompleteTime = 0;
    public GameEnums.LevelEnum levelEnum = GameEnums.LevelEnum.Self;
    public MedalInfo medalInfo = new MedalInfo();
    public int Season = 1;

    public LevelState(GameEnums.LevelEnum _levelEnum)
    {
        levelEnum = _levelEnum;
    }
    public LevelState() { }
}

[System.Serializable]
public class MedalInfo
{
    /// <summary>
    /// Values start at 1 and rise from NONE to GOLD, so comparing the numbers ranks medals.
    /// </summary>
    [System.Serializable]
    public enum medalEnum
    {
        NONE = 1,
        BRONZE = 2,
        SILVER = 3,
        GOLD = 4
    }

    [SerializeField]
    public medalEnum Time;
    [SerializeField]
    public medalEnum Pickups;

    /// <summary>
    /// A new MedalInfo holds no medal in either category until it is graded.
    /// </summary>
    public MedalInfo()
    {
        Time = medalEnum.NONE;
        Pickups = medalEnum.NONE;
    }
}
