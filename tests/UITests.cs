/*
 * Drives the UI components: camera follow and shake, speech bubble, joystick, recap screen, pause,
 * combo scoring, the round timer, menus and the music toggle. Each test builds minimal objects or
 * a Menu or Round scene, steps 0.02 s frames and asserts on positions, texts, time scale and
 * Host.Records. Pointer events, button handlers and menu calls are invoked directly, so each test
 * controls exactly which input arrives and when.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using Xunit;
using static Scenes;

public class UITests : SceneTest {
    [Fact]
    public void CameraClosesItsShareOfTheGapToTheFollowedObject() {
        CameraFollow follow = Make("Camera", null, typeof(Camera), typeof(CameraFollow)).GetComponent<CameraFollow>();
        follow.followObject = Make("Player", null);
        follow.followObject.transform.position = new Vector3(4, 8, 0);
        follow.speed = new Vector2(0.5f, 0.25f);
        follow.offset = new Vector2(0, 1);
        // One frame moves the camera by the given share of the gap on each axis. x is 0 + 0.5 × 4
        // = 2, and y is 0 + 0.25 × (8 + 1) = 2.25 with the offset of 1 added to the target's y. z
        // is expected at -10.
        Step();

        Assert.Equal(new Vector3(2, 2.25f, -10), follow.transform.position);
    }

    [Fact]
    public void CameraShakesWithinTheAmplitude() {
        CameraShake shake = Make("Shaker", null, typeof(CameraShake)).GetComponent<CameraShake>();
        shake.camera = Make("Camera", null, typeof(Camera)).GetComponent<Camera>();
        shake.camera.transform.position = new Vector3(1, 1, 0);
        shake.amplitude = 0.2f;
        // After one frame the camera stays within 0.2 of (1, 1) on both axes, and z is set to -10.
        Step();

        Vector3 position = shake.camera.transform.position;
        Assert.InRange(position.x, 0.8f, 1.2f);
        Assert.InRange(position.y, 0.8f, 1.2f);
        Assert.Equal(-10, position.z);
    }

    [Fact]
    public void SealHitShowsASpeechBubbleOverThePlayerForAMoment() {
        Dialogue dialogue = Make("Player", null, typeof(Dialogue)).GetComponent<Dialogue>();
        dialogue.speechBubble = Make("Bubble", null, typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        dialogue.shout = Text("Shout");
        dialogue.words = new string[] { "Ouch" };
        dialogue.player = dialogue.transform;
        dialogue.transform.position = new Vector3(2, 3, 0);
        dialogue.transform.localScale = new Vector3(1, 2, 1);
        GameObject seal = Make("Seal", null, typeof(PolygonCollider2D));
        Step();

        // A collider without the AI tag is ignored, and the shout stays hidden.
        dialogue.gameObject.SendMessage("OnTriggerEnter2D", seal.GetComponent<Collider2D>());
        Step();
        Assert.False(dialogue.shout.enabled);

        seal.tag = "AI";
        // With the tag, the shout shows the only word. The bubble moves from the player's (2, 3)
        // up to (2, 4).
        dialogue.gameObject.SendMessage("OnTriggerEnter2D", seal.GetComponent<Collider2D>());
        Step();
        Assert.True(dialogue.shout.enabled);
        Assert.Equal("Ouch", dialogue.shout.text);
        Assert.Equal(new Vector3(2, 4, 0), dialogue.speechBubble.transform.position);

        // 38 more frames later the bubble is hidden again.
        Step(0.76f);
        Assert.False(dialogue.speechBubble.enabled);
    }

    [Fact]
    public void JoystickDragStaysInTheUnitCircleAndReleaseCentresIt() {
        JoystickControl joystick = Make("Joystick", null, typeof(RectTransform), typeof(JoystickControl)).GetComponent<JoystickControl>();
        Make("Background", joystick.transform, typeof(RectTransform), typeof(Image)).GetComponent<RectTransform>().sizeDelta = new Vector2(300, 300);
        RectTransform knob = Make("Knob", joystick.transform, typeof(RectTransform), typeof(Image)).GetComponent<RectTransform>();
        Step();

        // The background is 300 wide, so a press at (30, 0) gives GetX 30 / 150 = 0.2, with the
        // half-width of 150 as the radius.
        joystick.OnPointerDown(new PointerEventData { position = new Vector2(30, 0) });
        Assert.Equal(0.2f, joystick.GetX, 4);
        // (300, 300) lies outside the circle, so the input is clamped to unit length, (0.7071,
        // 0.7071). The knob is expected at 70.71 on x, and Rotation is atan2(1, 1) / 2.
        joystick.OnDrag(new PointerEventData { position = new Vector2(300, 300) });
        Step();
        Assert.Equal(0.7071f, joystick.GetX, 4);
        Assert.Equal(0.7071f, joystick.GetY, 4);
        Assert.Equal(70.71f, knob.anchoredPosition.x, 2);
        Assert.Equal(Mathf.Atan2(1, 1) / 2, joystick.Rotation, 4);

        // Release centres the knob and zeroes both GetX and Rotation.
        joystick.OnPointerUp(new PointerEventData());
        Step();
        Assert.Equal(new Vector2(0, 0), knob.anchoredPosition);
        Assert.Equal(0, joystick.GetX);
        Assert.Equal(0, joystick.Rotation);
    }

    [Fact]
    public void RecapShowsTheRoundAndLeadsToTheMenuOrTheSameRound() {
        // Host.Register sets the Recap builder to run when LevelRecap loads.
        Host.Register("LevelRecap", Recap);
        SceneManager.LoadScene("Seltevik");
        Step();
        ScoreKeeper keeper = Make("ScoreKeeper", null, typeof(ScoreKeeper)).GetComponent<ScoreKeeper>();
        Make("AdManager", null, typeof(AdManager));
        Make("GooglePlayServicesAndGameCenter", null, typeof(GooglePlayServicesAndGameCenter));
        Step();
        // The recap is expected to show Score/Sec as 100 / 10 = 10, Highest Combo as multiplier 3,
        // and NEW HIGHSCORE because UpdateScore runs before the load.
        keeper.score = 100;
        keeper.slapNumber = 4;
        keeper.multiplier = 3;
        keeper.UpdateScore();
        // As TimerUI.EndGame does before the recap.
        AdManager.instance.ShowBannerAd();
        keeper.timePlayed = 10;
        SceneManager.LoadScene("LevelRecap");
        Step(0.04f);

        string[] texts = { "Slaps 4", "Score 100", "Score/Sec 10", "Highest Combo 3", "NEW HIGHSCORE 100" };
        Assert.Equal(texts, new[] { "Slaps", "Score", "ScorePerSec", "Combos", "HighScore" }.Select(name => GameObject.Find(name).GetComponent<TextMeshProUGUI>().text));

        // PlayAgain returns to Seltevik, the round scene played before the recap.
        GameObject.Find("LevelRecap").GetComponent<LevelRecap>().PlayAgain();
        Step();
        Assert.Equal("Seltevik", SceneManager.GetActiveScene().name);

        // A ScoreKeeper copy in the recap makes it the last round scene, so replay is refused.
        SceneManager.LoadScene("LevelRecap");
        Step();
        Make("ScoreKeeper", null, typeof(ScoreKeeper));
        Step();
        LevelRecap recap = GameObject.Find("LevelRecap").GetComponent<LevelRecap>();
        recap.PlayAgain();
        Step();
        Assert.Equal("LevelRecap", SceneManager.GetActiveScene().name);

        // Going to the menu hides the banner shown earlier, which is the only record, and loads
        // Menu.
        Host.Records.Clear();
        recap.GoToMenu();
        Step();
        Assert.Equal(new[] { "Banner hidden" }, Host.Records.ToArray());
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PauseShowsThePauseObjectsAndStopsTime() {
        Make("GameManager", null, typeof(GameManager));
        Make("JukeBox", null, typeof(AudioSource), typeof(MusicPlayer));
        GameObject panel = Make("PausePanel", null);
        panel.tag = "pause";
        PauseSetting pause = Make("Pause", null, typeof(PauseSetting)).GetComponent<PauseSetting>();
        Step();
        // The panel tagged pause is hidden after the first frame.
        Assert.False(panel.activeSelf);

        // Pausing shows the panel and stops time. Unpausing reverses both.
        pause.PauseGame();
        Assert.True(panel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        pause.UnpauseGame();
        Assert.False(panel.activeSelf);
        Assert.Equal(1, Time.timeScale);

        // ChangeScene loads the named scene by the next frame.
        pause.ChangeScene("Menu");
        Step();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void HitsScoreAndMakeCombosUntilTheComboBreaks() {
        Round();
        Step();
        Scoring scoring = GameObject.Find("Scoring").GetComponent<Scoring>();
        ScoreKeeper keeper = GameObject.Find("ScoreKeeper").GetComponent<ScoreKeeper>();

        // The first hit scores 10, and the points text shows +10.
        scoring.IncrementScore();
        Step();
        Assert.Equal("Score 10", scoring.scoreText.text);
        Assert.True(scoring.pointsText.enabled);
        Assert.Equal("+10", scoring.pointsText.text);

        // Three more hits start a combo: the multiplier becomes x2, one combo is counted and the
        // points text shows +20. The test also expects comboStreak 5 and comboBreakDelay 4.
        for (int i = 0; i < 3; i++) {
            scoring.IncrementScore();
        }
        Step();
        Assert.Equal("x2", scoring.multText.text);
        Assert.Equal("+20", scoring.pointsText.text);
        Assert.Equal(5, scoring.comboStreak);
        Assert.Equal(4, scoring.comboBreakDelay);
        Assert.Equal(1, keeper.numCombos);
        Assert.Equal(2, keeper.multiplier);
        Assert.True(scoring.GetComponent<AudioSource>().isPlaying);

        // ScoreNoCombo, followed by 200 frames with no hit, breaks the combo. The total is
        // expected at 65, the multiplier back at x1, and both comboStreak and comboBreakDelay at
        // 3.
        scoring.ScoreNoCombo();
        Step(4f);
        Assert.Equal(65, keeper.score);
        Assert.Equal("x1", scoring.multText.text);
        Assert.Equal("+10", scoring.pointsText.text);
        Assert.Equal(3, scoring.comboStreak);
        Assert.Equal(3, scoring.comboBreakDelay);
    }

    [Fact]
    public void TimerCountsDownBeepsAndEndsTheRound() {
        ScoreKeeper keeper = Make("ScoreKeeper", null, typeof(ScoreKeeper)).GetComponent<ScoreKeeper>();
        Make("AdManager", null, typeof(AdManager));
        Make("GooglePlayServicesAndGameCenter", null, typeof(GooglePlayServicesAndGameCenter));
        GameObject timer = Make("Timer", null, typeof(RectTransform), typeof(TextMeshProUGUI), typeof(AudioSource), typeof(TimerUI));
        // With roundLength 7, the first frame shows "7" with the green channel at full.
        timer.GetComponent<TimerUI>().roundLength = 7;
        timer.GetComponent<AudioSource>().clip = Clip("Beep");
        TextMeshProUGUI text = timer.GetComponent<TextMeshProUGUI>();
        Step();
        Assert.Equal("7", text.text);
        Assert.Equal(1, text.color.g);

        // After 105 frames the text reads 5, turned red and scaled by 4, and no beep has played
        // yet. 55 more frames start the beep.
        Step(2.1f);
        Assert.Equal("5", text.text);
        Assert.Equal(Color.red, text.color);
        Assert.Equal(new Vector3(4, 4, 1), text.rectTransform.localScale);
        Assert.False(timer.GetComponent<AudioSource>().isPlaying);
        Step(1.1f);
        Assert.True(timer.GetComponent<AudioSource>().isPlaying);

        // A score set before the end is saved as the high score. Within the remaining 170 frames
        // the round ends in LevelRecap and a banner is shown.
        keeper.score = 40;
        Step(3.4f);
        Assert.Equal("LevelRecap", SceneManager.GetActiveScene().name);
        Assert.Equal(40, keeper.highScore);
        Assert.Contains("Banner shown", Host.Records);
    }

    [Fact]
    public void ShowMenuClosesTheOpenMenuAndOpensTheNewOne() {
        Menu();
        Step();
        Menu main = GameObject.Find("MainMenu").GetComponent<Menu>();
        Menu options = GameObject.Find("OptionsMenu").GetComponent<Menu>();
        Assert.True(main.IsOpen);

        // ShowMenu closes the open main menu and opens options, setting its animator's IsOpen
        // bool.
        GameObject.Find("Menus").GetComponent<AnimationScript>().ShowMenu(options);

        Assert.False(main.IsOpen);
        Assert.True(options.IsOpen);
        Assert.True(options.GetComponent<Animator>().GetBool("IsOpen"));
    }

    [Fact]
    public void MusicToggleTakesTheSavedStateThenAClickFlipsTheMusic() {
        Menu();
        // The music is muted before the toggle starts. After ten frames the toggle is expected to
        // match that state.
        GameObject.Find("JukeBox").GetComponent<AudioSource>().mute = true;
        Toggle toggle = GameObject.Find("Music").GetComponent<Toggle>();
        Step(0.2f);

        // The sync on start does not flip the music.
        Assert.True(toggle.isOn);
        Assert.True(GameManager.instance.MusicPlayer.IsMute);

        // Each change of isOn now flips the music: off unmutes, and on mutes again.
        toggle.isOn = false;
        Assert.False(GameManager.instance.MusicPlayer.IsMute);
        toggle.isOn = true;
        Assert.True(GameManager.instance.MusicPlayer.IsMute);
    }
}
