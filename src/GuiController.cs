/*
 * Drives the in-game UI: the collected counter, a queue of achievement pop-ups, the pause, resume,
 * menu and quit buttons, and one BringIn dispatch that maps UIManagerEnum values onto two panel
 * managers. Achievements are shown one at a time. ShowAchievement appends to a list, and a chain
 * of coroutines shows the head, waits, dismisses it, removes it, and then shows the next. Awake
 * registers the controller with SpawnController, creating that singleton first if it does not
 * exist yet.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuiController : MonoBehaviour
{

    public SpriteText GUI_Collected;
    public UIPanelManager AchievementPanelManager;
    public UIPanel AchievementPanel;
    public UIPanel LevelCompletePopUpPanel;

    public SpriteText AchievementText;


    public UIPanelManager GameOverPanelManager;
    public UIPanel GameUIPanel;
    public UIPanel LevelCompleteStarPanel;
    public UIPanel LevelCompleteTimePanel;
    public UIPanel LevelCompleteScorePanel;
    public UIPanel LoadingPanel;
    public UIPanel ChallengeCompletePanel;
    public UIPanel ChoosePlayStylePanel;
    
    public GameAudio MyGameAudio;

    public enum UIManagerEnum
    {
        Achievement,
        Message,
        Loading,
        ChallengeComplete,
        ChoosePlayStyle,
        LevelCompleteStarPanel,
        LevelCompleteTimePanel,
        LevelCompleteScorePanel,
        LevelCompletePopUpPanel,
        GameUI
    }
    /// <summary>
    /// Queue of pending pop-ups. Index 0 is the one on screen, and a non-empty list means a display
    /// chain is running.
    /// </summary>
    List<Achievement> completedAchievements = new List<Achievement>();

    // Use this for initialization
    void Awake()
    {
        if (SpawnController.ThisSpawnController == null)
        {
            SpawnController.CreateSpawnController();
        }
        SpawnController _SpawnController = SpawnController.ThisSpawnController;
        _SpawnController.Register(this);
    }
    void Start()
    {

    }

    public void SetCollected(int _collected, int _maxCollected)
    {
        GUI_Collected.Text = string.Format("{0} / {1}", _collected, _maxCollected);
    }


    public void ShowAchievement(Achievement NewAchivement)
    {
        completedAchievements.Add(NewAchivement);
        // Only the first entry starts a chain; later entries wait until bringBackWaiter reaches
        // them. For a single achievement: shown at 1 s, dismissed at 4 s, removed at 4.5 s.
        if (completedAchievements.Count == 1)
        {
            StartCoroutine(WaitToShowFirstAchievement(NewAchivement, 1f));
        }
    }
    IEnumerator<WaitForSeconds> WaitToShowFirstAchievement(Achievement NewAchivement, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        AchievementText.Text = NewAchivement.Name;
        BringIn(UIManagerEnum.Achievement, UIPanelManager.MENU_DIRECTION.MENU_UP);
        StartCoroutine(bringBackWaiter(NewAchivement));
    }
    IEnumerator<WaitForSeconds> bringBackWaiter(Achievement NewAchivement)
    {
        int waitTime = 3;
        float animTime = 0.5f;
        // WaitForSeconds uses scaled time, so while BtnPausePressed has set timeScale to 0 the
        // pop-up stays up.
        yield return new WaitForSeconds(waitTime);
        AchievementPanelManager.Dismiss(UIPanelManager.MENU_DIRECTION.MENU_DOWN);
        yield return new WaitForSeconds(animTime);
        // Remove takes out only the first equal entry, so an achievement queued twice is shown
        // twice.
        completedAchievements.Remove(NewAchivement);
        if (completedAchievements.Count >= 1)
        {
            // The next pop-up appears at once, without the 1 s lead-in given to the first.
            showAnotherAchievement(completedAchievements[0]);
        }
    }
    void showAnotherAchievement(Achievement _achievement)
    {
        AchievementText.Text = _achievement.Name;
        BringIn(UIManagerEnum.Achievement, UIPanelManager.MENU_DIRECTION.MENU_UP);
        StartCoroutine(bringBackWaiter(_achievement));
    }


    public void BtnMenuPressed()
    {
        // Loads the menu scene that matches the free-version flag.
        if (GameStateController.GetFreeVersion() == true)
            Application.LoadLevel(GameEnums.LevelEnum.MenuFree.ToString());
        else
            Application.LoadLevel(GameEnums.LevelEnum.Menu.ToString());
    }
    public void BtnResumePressed()
    {
        // Restores normal time and fades the game back in; BtnPausePressed does the reverse.
        Time.timeScale = 1;

        BackgroundController _myBackgroundController = GameObject.FindObjectOfType(typeof(BackgroundController)) as BackgroundController;
        _myBackgroundController.FadeInGame (true);
    }
    public void BtnQuitPressed()
    {
        if (GameStateController.WasStartedFromChallenge)
        {
            // Quitting during a challenge posts a result of 0 for it and clears both challenge
            // markers, so later games are not treated as challenges.
            CrystalUnityBasic.Instance.PostChallengeResultForLastChallenge(
                0, true
                );
            CrystalUnityBasic.Instance.iLastIncomingChallenge = string.Empty;
            GameStateController.WasStartedFromChallenge = false;
        }
    }
    public void BtnPausePressed()
    {
        Time.timeScale = 0;

        BackgroundController _myBackgroundController = GameObject.FindObjectOfType(typeof(BackgroundController)) as BackgroundController;
        _myBackgroundController.FadeInGame(false);
    }
    internal void DismissRestartResumePanel()
    {
        // Goes through the achievement panel manager, so whatever panel that manager currently
        // shows is dismissed.
        AchievementPanelManager.Dismiss(UIPanelManager.MENU_DIRECTION.MENU_DOWN);
    }
    internal void BringIn(UIManagerEnum _UIManagerEnum, UIPanelManager.MENU_DIRECTION _Direction)
    {
        // Achievement and the level-complete pop-up go through AchievementPanelManager, and the
        // rest go through GameOverPanelManager. Message matches no branch, so passing it does
        // nothing.
        if (_UIManagerEnum == UIManagerEnum.Achievement)
        {
            MyGameAudio.PlayAudio(GameAudio.soundTypeEnum.Achievement, false, false, Vector3.zero, true);
            AchievementPanelManager.BringIn(AchievementPanel, _Direction);
        }
        else if (_UIManagerEnum == UIManagerEnum.LevelCompletePopUpPanel)
        {
            AchievementPanelManager.BringIn(LevelCompletePopUpPanel, _Direction);
        }
        else if (_UIManagerEnum == UIManagerEnum.LevelCompleteStarPanel)
        {
            GameOverPanelManager.BringIn(LevelCompleteStarPanel, _Direction);
        }
        else if (_UIManagerEnum == UIManagerEnum.LevelCompleteTimePanel)
        {
            GameOverPanelManager.BringIn(LevelCompleteTimePanel, _Direction);
        }
        else if (_UIManagerEnum == UIManagerEnum.LevelCompleteScorePanel)
        {
            GameOverPanelManager.BringIn(LevelCompleteScorePanel, _Direction);
        }
        else if (_UIManagerEnum == UIManagerEnum.Loading)
        {
            GameOverPanelManager.BringIn(LoadingPanel, _Direction);
        }
        else if (_UIManagerEnum == UIManagerEnum.ChallengeComplete)
        {
            GameOverPanelManager.BringIn(ChallengeCompletePanel, _Direction);
        }
        else if (_UIManagerEnum == UIManagerEnum.ChoosePlayStyle)
        {
            GameOverPanelManager.BringIn(ChoosePlayStylePanel, _Direction);
        }
        else if (_UIManagerEnum == UIManagerEnum.GameUI)
        {
            // For GameUI, MENU_DOWN dismisses the game-over manager's current panel instead of
            // bringing one in.
            if (_Direction == UIPanelManager.MENU_DIRECTION.MENU_DOWN)
            {
                GameOverPanelManager.Dismiss(_Direction);
            }
            else
            {
                GameOverPanelManager.BringIn(GameUIPanel, _Direction);
                
            }
        }

    }
}
