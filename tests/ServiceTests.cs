/*
 * Checks the game-service, ad, achievement, score and game-manager singletons by building them in
 * an empty world, stepping frames and comparing Host.Records, the ordered log of outward service
 * calls, with the expected sequence. Most tests step one frame before calling Login on
 * GooglePlayServicesAndGameCenter.instance, so the component has started first. Some checks read
 * statics such as the AchievementTracker counters and IsConnectedToGameServices, and clicks or
 * calls are made directly so the record order is exact.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Scenes;

public class ServiceTests : SceneTest {
    [Fact]
    public void AchievementCountersAreSavedAndEachUnlocksOnce() {
        Make("GooglePlayServicesAndGameCenter", null, typeof(GooglePlayServicesAndGameCenter));
        Step();
        GooglePlayServicesAndGameCenter.instance.Login();
        // The counters go into PlayerPrefs before the tracker exists. The tracker is expected to
        // load them, so PowerupCounter reads back 20.
        PlayerPrefs.SetInt(AchievementTracker.POWERUP_COUNTER, 20);
        PlayerPrefs.SetInt(AchievementTracker.PICKLE_PICKUP, 1);
        Make("AchievementTracker", null, typeof(AchievementTracker));
        Step();
        Assert.Equal(20, AchievementTracker.PowerupCounter);

        // Setting SlapCounter and running five frames saves it and reports unlocks. Achievements
        // 2, 5 and 1 appear once each, in that order.
        AchievementTracker.SlapCounter = 1;
        Step(0.1f);

        Assert.Equal(1, PlayerPrefs.GetInt(AchievementTracker.SLAP_COUNTER));
        Assert.Equal(new[] { "Signed in", "Achievement YOUR_ACHIEVEMENT_ID_2 at 100%", "Achievement YOUR_ACHIEVEMENT_ID_5 at 100%",
            "Achievement YOUR_ACHIEVEMENT_ID_1 at 100%" }, Host.Records.ToArray());
    }

    [Fact]
    public void GameServiceButtonsDoNothingWhileNotConnected() {
        GameObject[] buttons = {
            Make("Leaderboard", null, typeof(Button), typeof(LeaderBoardButton)),
            Make("Achievements", null, typeof(Button), typeof(AchievementButton)),
            Make("Logout", null, typeof(Button), typeof(LogoutButton)),
        };
        Make("GooglePlayServicesAndGameCenter", null, typeof(GooglePlayServicesAndGameCenter));
        Step();
        GooglePlayServicesAndGameCenter.instance.Login();
        Host.Records.Clear();

        // With the connection flag cleared, none of the three buttons adds a record. Setting it
        // again lets the leaderboard button through.
        GooglePlayServicesAndGameCenter.IsConnectedToGameServices = false;
        foreach (GameObject button in buttons) {
            Click(button);
        }
        Assert.Empty(Host.Records);

        GooglePlayServicesAndGameCenter.IsConnectedToGameServices = true;
        Click(buttons[0]);
        Assert.Equal(new[] { "Leaderboard shown" }, Host.Records.ToArray());
    }

    [Fact]
    public void AdManagerShowsAndHidesBannersAndVideoAds() {
        AdManager first = Make("AdManager", null, typeof(AdManager)).GetComponent<AdManager>();
        GameObject second = Make("AdManager", null, typeof(AdManager));
        // After the first frame, the first AdManager is the instance and the second has been
        // destroyed.
        Step();
        Assert.Same(first, AdManager.instance);
        Assert.True(second == null);
        int played = AdManager.numberAdplayed;

        // A second show while a banner exists gives "Banner destroyed" before "Banner shown" in
        // the records.
        first.ShowBannerAd();
        first.ShowBannerAd();
        first.HideBannerAd();
        first.ShowVideoAd();
        // 20 frames later the interstitial has been shown. Ten more frames let a fresh one load
        // before the Unity video ad.
        Step(0.4f);
        Assert.Equal("Interstitial shown", Host.Records.Last());
        Step(0.2f);
        first.PlayUnityVideoAd();

        // numberAdplayed rises by one over the whole sequence.
        Assert.Equal(played + 1, AdManager.numberAdplayed);
        Assert.Equal(new[] { "Mobile ads started", "Interstitial loaded", "Banner shown", "Banner destroyed", "Banner shown",
            "Banner hidden", "Interstitial shown", "Interstitial loaded", "Unity video ad shown" }, Host.Records.ToArray());
    }

    [Fact]
    public void GameManagerPausesAndTheFirstIsKeptAcrossScenes() {
        GameManager first = Make("GameManager", null, typeof(GameManager)).GetComponent<GameManager>();
        Make("JukeBox", null, typeof(AudioSource), typeof(MusicPlayer));
        Step();
        // The second GameManager is made just before a scene load. After the load, the first
        // survives and the second is destroyed.
        GameObject second = Make("GameManager", null, typeof(GameManager));
        SceneManager.LoadScene("Evrofen");
        Step();

        Assert.True(second == null);
        Assert.True(first != null);
        Assert.Same(first, GameManager.instance);
        Assert.NotNull(first.MusicPlayer);

        // PauseGame sets Time.timeScale to 0, and UnpauseGame sets it back to 1.
        first.PauseGame();
        Assert.Equal(0, Time.timeScale);
        first.UnpauseGame();
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ScoreKeeperSavesOnlyAHigherScoreAndACopyResetsIt() {
        ScoreKeeper keeper = Make("ScoreKeeper", null, typeof(ScoreKeeper)).GetComponent<ScoreKeeper>();
        Make("GooglePlayServicesAndGameCenter", null, typeof(GooglePlayServicesAndGameCenter));
        Step();
        GooglePlayServicesAndGameCenter.instance.Login();
        // The saved high score already reads "21" before any score is set.
        Assert.Equal("21", PlayerPrefs.GetString(ScoreKeeper.HIGH_SCORE_NAME));

        // A score equal to the saved one is not marked highest. Only 30, which is higher, is saved
        // and posted.
        keeper.score = 21;
        keeper.UpdateScore();
        Assert.False(keeper.isHighestScore);
        keeper.score = 30;
        keeper.UpdateScore();
        Assert.True(keeper.isHighestScore);
        Assert.Equal("30", PlayerPrefs.GetString(ScoreKeeper.HIGH_SCORE_NAME));
        Assert.Equal(new[] { "Signed in", "Score 30 posted to YOUR_LEADERBOARD_ID" }, Host.Records.ToArray());

        // After a scene load, a new ScoreKeeper copy is destroyed. The kept one resets score to 0,
        // keeps highScore 30 and takes the loaded scene's name as PreviousSceneName.
        SceneManager.LoadScene("Evrofen");
        Step();
        GameObject copy = Make("ScoreKeeper", null, typeof(ScoreKeeper));
        Step();
        Assert.True(copy == null);
        Assert.Equal(0, keeper.score);
        Assert.Equal(30, keeper.highScore);
        Assert.Equal("Evrofen", keeper.PreviousSceneName);
    }

    [Fact]
    public void GameManagerPlaysMusicWhenARoundSceneLoadsButNotOnTheRecap() {
        Make("GameManager", null, typeof(GameManager));
        AudioSource music = Make("JukeBox", null, typeof(AudioSource), typeof(MusicPlayer)).GetComponent<AudioSource>();
        music.clip = Clip("Theme");
        Step();

        // Loading LevelRecap leaves the music silent after five frames.
        SceneManager.LoadScene("LevelRecap");
        Step(0.1f);
        Assert.False(music.isPlaying);

        // Loading the round scene Seltevik starts the music within five frames.
        SceneManager.LoadScene("Seltevik");
        Step(0.1f);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void AchievementsUnlockWhenACounterPassesItsMilestoneBetweenFrames() {
        Make("AchievementTracker", null, typeof(AchievementTracker));
        Make("GooglePlayServicesAndGameCenter", null, typeof(GooglePlayServicesAndGameCenter));
        Step();
        GooglePlayServicesAndGameCenter.instance.Login();

        // Both counters jump in one step rather than climbing by one. A single frame still reports
        // both achievements.
        AchievementTracker.SlapCounter += 2;
        AchievementTracker.PowerupCounter += 21;
        Step();

        Assert.Contains("Achievement YOUR_ACHIEVEMENT_ID_1 at 100%", Host.Records);
        Assert.Contains("Achievement YOUR_ACHIEVEMENT_ID_2 at 100%", Host.Records);
    }

    [Fact]
    public void SignedInClicksAndAHigherScoreReachTheGameServices() {
        Menu();
        GameObject achievements = Make("Achievements", null, typeof(Button), typeof(AchievementButton));
        GameObject logout = Make("Logout", null, typeof(Button), typeof(LogoutButton));
        Step();
        // Clearing after the first frame leaves only the records from the clicks below.
        Host.Records.Clear();

        // Login connects. The achievements click and the higher score then reach the services, and
        // logout disconnects, in that order.
        Click(GameObject.Find("Login"));
        Assert.True(GooglePlayServicesAndGameCenter.IsConnectedToGameServices);
        Click(achievements);
        ScoreKeeper.instance.score = 50;
        ScoreKeeper.instance.UpdateScore();
        Click(logout);

        Assert.False(GooglePlayServicesAndGameCenter.IsConnectedToGameServices);
        Assert.Equal(new[] { "Signed in", "Achievements shown", "Score 50 posted to YOUR_LEADERBOARD_ID", "Signed out" }, Host.Records.ToArray());
    }
}
