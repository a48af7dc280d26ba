/*
 * Carries round statistics across scene loads through one lasting instance. The first keeper to
 * Start becomes instance and survives loads. Any later keeper resets the survivor's counters and
 * destroys itself, so entering a scene that holds its own keeper starts a fresh round. The best
 * score is kept in PlayerPrefs as a string.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps the score of the player and retains it for the next scene
/// </summary>
public class ScoreKeeper : MonoBehaviour
{
    public const string HIGH_SCORE_NAME = "highestscore";

    public int score;
    public int numCombos;
    public int slapNumber;
    public int multiplier;
    public float timePlayed;
    public bool isHighestScore;
    public int highScore;

    private string previousScene;

    public string PreviousSceneName
    {
        get
        {
            return previousScene;
        }
    }

    public static ScoreKeeper instance;

    // Use this for initialization
    void Start()
    {
        isHighestScore = false;
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            instance.Reset();
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(this.gameObject);
        if (!PlayerPrefs.HasKey(HIGH_SCORE_NAME))
        {
            // Seeds the stored high score with 21 on first run, so LoadHighScore always has a
            // string for int.Parse to read.
            SetHighScore(21);
        }

        LoadHighScore();

        previousScene = SceneManager.GetActiveScene().name;
    }

    // Update is called once per frame
    void Update()
    {
        timePlayed += Time.deltaTime;
    }

    public void UpdateScore()
    {
        Debug.Log("update score call");
        // If score is 300 and highScore is 250, the new score is saved, posted to the leaderboard
        // and flagged. A tie leaves the flag false.
        if (score > highScore)
        {
            highScore = score;
			SetHighScore (score);
			GooglePlayServicesAndGameCenter.instance.PostLeaderBoard("YOUR_LEADERBOARD_ID", score);
            isHighestScore = true;
        }
        else
        {
            isHighestScore = false;
        }
    }

    private void LoadHighScore()
    {
		highScore =  int.Parse(PlayerPrefs.GetString(HIGH_SCORE_NAME));
    }

    private void SetHighScore(int value)
    {
		PlayerPrefs.SetString(HIGH_SCORE_NAME, value.ToString());
    }


    //Clears all fields between levels
    private void Reset()
    {
        score = 0;
        numCombos = 0;
        slapNumber = 0;
        timePlayed = 0;
        multiplier = 0;
        LoadHighScore();

        // Records the scene active when a later keeper triggers the reset, which is the level that
        // PlayAgain reloads.
        previousScene = SceneManager.GetActiveScene().name;
    }
}
