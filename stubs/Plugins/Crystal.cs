/*
 * Stand-in for the Crystal social SDK (achievements, leaderboards, challenges, gifts), a sign-in
 * service, not rebuilt. It records what the game posts so a run can read it. Host side: SetPlayer
 * hands it the signed-in player (the game's CrystalPlayer, held as object since the stand-in does
 * not know the game's types), ReceiveChallenge an incoming challenge, DeactivateUI the closing of
 * the Crystal UI, and Reset drops the instance.
 */
using System;
using System.Collections.Generic;

public class CrystalUnityBasic {

	private static CrystalUnityBasic instance;

	public static CrystalUnityBasic Instance {
		get {
			if (instance == null) instance = new CrystalUnityBasic();
			return instance;
		}
	}

	public static void Reset () {
		instance = null;
	}

	// The challenge the player took last; the game empties it when the challenge is done.
	public string iLastIncomingChallenge = string.Empty;
	public event Action UIDeactivatedEvent;
	// Raised with the challenge id when the player takes an incoming challenge.
	public event Action<string> IncomingChallengeEvent;

	// What was posted and shown.
	public List<string> PostedAchievements = new List<string>();
	public List<(string Id, long Score)> PostedScores = new List<(string Id, long Score)>();
	public List<int> ChallengeResults = new List<int>();
	public IList<string> PullTabs;   // the tabs shown, null while hidden
	public string PullTabSide;

	// The signed-in player, null when nobody is signed in.
	public object Player { get; private set; }

	public void PostAchievement (string achievementId, bool achieved, string description, bool option, string otherId) {
		PostedAchievements.Add(achievementId);
	}

	public void PostLeaderboardScore (string leaderboardId, long score) {
		PostedScores.Add((leaderboardId, score));
	}

	public void PostChallengeResultForLastChallenge (int result, bool option) {
		ChallengeResults.Add(result);
	}

	public void ActivateCrystalPullTabOn (IList<string> tabs, string side) {
		PullTabs = tabs;
		PullTabSide = side;
	}

	public void DeactivatePullTabUi () {
		PullTabs = null;
	}

	public void SetPlayer (object player) {
		Player = player;
	}

	public void ReceiveChallenge (string challengeId) {
		iLastIncomingChallenge = challengeId;
		if (IncomingChallengeEvent != null) IncomingChallengeEvent(challengeId);
	}

	// The open Crystal UI covered the pull tabs, so they stay gone until the game shows them again.
	public void DeactivateUI () {
		PullTabs = null;
		if (UIDeactivatedEvent != null) UIDeactivatedEvent();
	}
}
