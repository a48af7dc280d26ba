using UnityEngine;
using TMPro;

/// <summary>
/// Score keeper for the current level. Transfers the data of the current level to be saved in a permanant data
/// in the SCORE KEEPER class
/// </summary>
public class Scoring : MonoBehaviour {

	public TextMeshProUGUI scoreText;
	public TextMeshProUGUI multText;
	public TextMeshProUGUI comboText;
	public TextMeshProUGUI pointsText;

	Vector2 pointsStartPos;

	private int score;
	private int multiplier;
    private int increase;

    //combo logic
    public int comboStreak;
	public float comboBreakDelay;

	private int comboCount;
    private int maxMulti;

    public ScoreKeeper scoreKeeper;

    private AudioSource audioSource;

    private float timer;
	private float comboTime;
	private float pointsTime;

	// Use this for initialization
	void Start () {
		score = 0;
		multiplier = 1;

        maxMulti = 1;
        increase = 10;

        // Takes the persistent ScoreKeeper, not a copy in this scene that destroys itself. Before
        // any keeper has started, it looks one up by object name.
        scoreKeeper = ScoreKeeper.instance != null ? ScoreKeeper.instance : GameObject.Find("ScoreKeeper").GetComponent<ScoreKeeper>();
		
		scoreText.text = "Score " + score;
		multText.text = "x" + multiplier;
		comboText.text = "COMBO x" + multiplier;
		comboText.enabled = false;

		pointsText.text = "+" + increase;
		pointsText.enabled = false;
		pointsStartPos = pointsText.transform.position;

        audioSource = GetComponent<AudioSource>();
	}

	void Update()
	{
		timer += Time.deltaTime;

		//reset the combo
		if (timer > comboBreakDelay) 
		{
			comboCount = 0;
			timer = 0;
			ResetCombo ();
		}

        //combos
        if (comboCount > comboStreak) 
		{
            audioSource.Play();
            ComboScore ();
			comboCount = 0;
		}

        //checks and keeps the highest combo streak
        if(multiplier > maxMulti)
        {
            maxMulti = multiplier;
            scoreKeeper.multiplier = maxMulti;
        }

		//UI effects on the combos
		if (comboText.enabled) {
			comboTime += Time.deltaTime;

			// Replaced every frame with a new random opaque color.
			comboText.color = new Color (Random.value, Random.value, Random.value, 1);

            //RGB flashing combo text
            if (comboTime > 1.25f)
			{
				comboText.enabled = false;
				comboTime = 0;
			}
		}

		//points flash effect
		if (pointsText.enabled) 
		{
			pointsTime += Time.deltaTime;

			// Shakes the popup each frame, leaning downward because y ranges from -5 to 2. After
			// 0.35 s it snaps back to its start.
			pointsText.transform.Translate (Random.Range (-5f, 5f), Random.Range (-5f, 2f), 0);

			if (pointsTime > 0.35f) 
			{
				pointsText.transform.position = pointsStartPos;
				pointsText.enabled = false;
				pointsTime = 0;
			}
		}


		//Updates the UI
		scoreText.text = "Score " + score;
		multText.text = "x" + multiplier;
		comboText.text = "COMBO x" + multiplier;
		pointsText.text = "+" + increase;

		// Copies the score every frame, so ScoreKeeper already has it when the round scene
		// unloads.
		KeepScore ();

		//Checks for the higher Multiplier and keeps that info
		if (multiplier > scoreKeeper.multiplier) 
		{
			scoreKeeper.multiplier = multiplier;
		}
	}

	/// <summary>
	/// Adds points to the score
	/// Also increases the combo meter 
	/// </summary>
    public void IncrementScore()
    {
        score += increase;

        comboCount++;

        //display UI text
        pointsText.enabled = true;
    }

	//attack for no points
	public void ScoreNoCombo()
	{
		// A flat 25 that ignores the multiplier and does not count toward a combo. The popup still
		// shows the current increase.
		score += 25;

		//display UI text
		pointsText.enabled = true;
	}

	//creates the combo effects and provides a multiplier
	public void ComboScore()
	{
		comboText.enabled = true;
		Debug.Log("**!!COMBO!!**");

		multiplier++;

		// Compounds from combo to combo. Starting at 10, the first combo (x2) gives 20, the second
		// (x3) 60 and the third (x4) 240.
		increase *= multiplier;

		// Each combo needs two more hits and allows one more second before the break.
		comboStreak += 2;
		comboBreakDelay += 1;

		scoreKeeper.numCombos++;
	}

    //resets the combo
	public void ResetCombo()
	{
		// Base values. Start sets increase and multiplier the same way, but comboStreak and
		// comboBreakDelay keep their inspector values until the first break.
		increase = 10;
		multiplier = 1;
		comboStreak = 3;
		comboBreakDelay = 3f;
	}

	//Keeps the score to be transfered onto the next scene
    public void KeepScore()
    {
        scoreKeeper.score = score;
    }
}
