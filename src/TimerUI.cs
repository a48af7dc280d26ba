using UnityEngine.SceneManagement;
using UnityEngine;
using TMPro;

/// <summary>
/// Handles the timer for the current level
/// </summary>
public class TimerUI : MonoBehaviour
{

    public float roundLength;

    private AudioSource audioSource;

    private ScoreKeeper scoreKeeper;

    public TextMeshProUGUI timer;
    private float  timeElapsed;
    private float timeLeft;

    float sec;

    // Use this for initialization
    void Start()
    {
        // Replaces any inspector-assigned text with the one on this object.
        timer = transform.GetComponent<TextMeshProUGUI>();
        timer.text = "00";
        // The persistent ScoreKeeper, as in Scoring.
        scoreKeeper = ScoreKeeper.instance != null ? ScoreKeeper.instance : GameObject.Find("ScoreKeeper").GetComponent<ScoreKeeper>();

        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {

        timeElapsed += Time.deltaTime;

        //Measures the time left
        timeLeft = Mathf.Round(roundLength - timeElapsed);

        //Updates the timer to count down on screen
        timer.text = "" + timeLeft;

        //Effects on the timer when in the last 5 seconds
        if (timeLeft <= 5)
        {
            timer.rectTransform.localScale = new Vector3(4, 4, 1);
            timer.color = Color.red;
            // Beeps about once a second in the final stretch.
            sec += Time.deltaTime;

            if (sec > 1)
            {
                audioSource.Play();
                sec = 0f;
            }
        }

        //end the level when the round is over
        if (timeLeft <= 0)
        {
            // Mathf.Round takes 0.5 to 0, so this fires with about half a second still left.
            EndGame();
        }
    }

    /// <summary>
    /// This is executed when the round is finished. Shows ads
    /// </summary>
    public void EndGame()
    {
        // Settles the high score before the scene change, so the recap reads the updated flag.
        scoreKeeper.UpdateScore();
        // One draw picks the ad: below 0.2 a Unity video ad, 0.2 up to 0.4 the other video ad,
        // otherwise no video. The banner is shown every time.
        float randomAds = Random.Range(0f, 1f);
        AdManager.instance.ShowBannerAd();
        if (randomAds < 0.2f)
        {
            AdManager.instance.PlayUnityVideoAd();
        }
        else if (randomAds >= 0.2 && randomAds < 0.4) 
        {
            AdManager.instance.ShowVideoAd();
        }
        else
        {
            Debug.Log("No ads for you!");
        }

        Debug.Log("Load level recap");
        SceneManager.LoadScene("LevelRecap");
    }
}
