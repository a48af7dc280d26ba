/*
 * Fills the end-of-round summary from the ScoreKeeper it finds by object name at Start. While a
 * new high score is flagged, it flashes that line every frame. Its two buttons clear the flag and
 * hide the banner ad before loading another scene.
 */
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles the end game recap with all the scores and buttons
/// </summary>
public class LevelRecap : MonoBehaviour
{

    public TextMeshProUGUI slappedText;
    public TextMeshProUGUI scoreText;
    public TextMeshProUGUI scorePerSec;
    public TextMeshProUGUI comboCountText;
    public TextMeshProUGUI highScore;

    private ScoreKeeper scoreKeeper;

    private float scorePerSecond;
    private int leaderBoardHighScore;

    // Use this for initialization
    void Start()
    {
        scoreKeeper = GameObject.Find("ScoreKeeper").GetComponent<ScoreKeeper>();

        slappedText.text = "Slaps " + scoreKeeper.slapNumber;
        scoreText.text = "Score " + scoreKeeper.score;
        // score is an int and timePlayed a float, so the division is done in floating point. For
        // example, 250 over 12.4 seconds gives 20.16, which rounds to 20.
        scorePerSecond = Mathf.Round(scoreKeeper.score / scoreKeeper.timePlayed);
        scorePerSec.text = "Score/Sec " + scorePerSecond;
        // The keeper's multiplier holds the highest multiplier reached in the round, so it is
        // shown as the highest combo.
        comboCountText.text = "Highest Combo " + scoreKeeper.multiplier;
        highScore.text = "Highscore " + scoreKeeper.highScore;

    }

    // Update is called once per frame
    void Update()
    {
        if (scoreKeeper.isHighestScore)
        {
            highScore.text = "NEW HIGHSCORE " + scoreKeeper.highScore;

            Color originColor = highScore.color;
            // These lines flip alpha between 0.95 and 1 and blue between 0.25 and 1 every frame,
            // which makes the text flicker. Any other starting value goes to 0.95 and 0.25 first.
            originColor.a = (originColor.a == 0.95f) ? 1 : 0.95f;
            originColor.b = (originColor.b == 0.25) ? 1 : 0.25f;
            highScore.color = originColor;
        }

    }

    /// <summary>
    /// 1/2 ended game buttons, go to main menu
    /// </summary>
    public void GoToMenu()
    {
        Debug.Log("Go to menu");
        // The keeper outlives the scene, so the flag is cleared here; otherwise the next recap
        // would still flash.
        scoreKeeper.isHighestScore = false;
        AdManager.instance.HideBannerAd();
        SceneManager.LoadScene("Menu");



    }

    /// <summary>
    /// 2/2 ended game buttons, replay the stage
    /// </summary>
    public void PlayAgain()
    {
        scoreKeeper.isHighestScore = false;
        // Replays only when a scene was recorded and it is not this recap scene, because loading
        // the recap again would just repeat the summary.
        if (scoreKeeper.PreviousSceneName != null && scoreKeeper.PreviousSceneName != SceneManager.GetActiveScene().name)
        {
            AdManager.instance.HideBannerAd(); 
            SceneManager.LoadScene(scoreKeeper.PreviousSceneName);
        }
        else
        {
            Debug.LogWarning("Can't play again");
        }
    }
}
