/*
 * Persists three public static progress values in PlayerPrefs and unlocks platform achievements
 * when they reach thresholds. Awake loads the values, seeding missing keys with 0, and ensures a
 * 0/1 flag key per achievement code; Start keeps only the first instance across scene loads. Every
 * frame Update writes the values back and, for any threshold met whose flag is still 0, calls
 * UnlockAchievement and sets the flag to 1, so each unlock is requested once.
 */
using UnityEngine;
using TMPro;

public class AchievementTracker : MonoBehaviour {
    /// <summary>
    /// Each entry is a PlayerPrefs key for a 0/1 unlocked flag; indexes 0 to 2 guard the slap
    /// milestones, 3 power-ups and 4 the pickle.
    /// </summary>
    private string[] achievementCode = new string[5] { "YOUR_ACHIEVEMENT_ID_1", "YOUR_ACHIEVEMENT_ID_2", "YOUR_ACHIEVEMENT_ID_3", "YOUR_ACHIEVEMENT_ID_4", "YOUR_ACHIEVEMENT_ID_5"};


    public const string SLAP_COUNTER = "SLAPCOUNTER";
    public const string POWERUP_COUNTER = "POWERUPCOUNTER";
    public const string PICKLE_PICKUP = "PICKLEPICKUP";

    public static int SlapCounter { get; set; }
    public static int PowerupCounter { get; set; }
    public static int IsPicklePickUp { get; set; }

    public static AchievementTracker Instance { get; private set; }

    private void Awake() {
        if (!PlayerPrefs.HasKey(AchievementTracker.SLAP_COUNTER))
            PlayerPrefs.SetInt(AchievementTracker.SLAP_COUNTER, 0);
        SlapCounter = PlayerPrefs.GetInt(AchievementTracker.SLAP_COUNTER);

        if (!PlayerPrefs.HasKey(AchievementTracker.POWERUP_COUNTER))
            PlayerPrefs.SetInt(AchievementTracker.POWERUP_COUNTER, 0);
        PowerupCounter = PlayerPrefs.GetInt(AchievementTracker.POWERUP_COUNTER);

        if (!PlayerPrefs.HasKey(AchievementTracker.PICKLE_PICKUP))
            PlayerPrefs.SetInt(AchievementTracker.PICKLE_PICKUP, 0);
        IsPicklePickUp = PlayerPrefs.GetInt(AchievementTracker.PICKLE_PICKUP);

        // Awake also runs on duplicates before Start destroys them, so the statics are reloaded
        // from saved values each time one appears.
        this.UpdateAchievementSaveFile();
    }

    // Used to check for duplicated instance
    private void Start() {
        // Check for duplicated instance of this parent object
        if (Instance == null) {
            Instance = this;
        }
        else {
            // A duplicate is destroyed before DontDestroyOnLoad, so only the first instance
            // survives scene changes.
            Destroy(gameObject);
            return;
        }
        // Protect this instance
        DontDestroyOnLoad(gameObject);
    }

    // Tracking update
    void Update() {
        this.TrackSlapCounter();
        this.TrackPowerUpPickUp();
        this.TrackPicklePickUp();
    }
    
    // Track slap achievement
    private void TrackSlapCounter() {
        PlayerPrefs.SetInt(AchievementTracker.SLAP_COUNTER, SlapCounter);
        // A milestone unlocks once the counter reaches or passes it, even when it jumps past it in
        // one step.
        if (SlapCounter >= 1 && PlayerPrefs.GetInt(this.achievementCode[0]) == 0) {
            // The else-if chain unlocks at most one slap milestone per frame: a counter already at
            // 150 unlocks the first milestone, then the second on the next frame.
            GooglePlayServicesAndGameCenter.instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_1");
            PlayerPrefs.SetInt(this.achievementCode[0], 1);
        }
        else if (SlapCounter >= 100 && PlayerPrefs.GetInt(this.achievementCode[1]) == 0) {
            GooglePlayServicesAndGameCenter.instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_3");
            PlayerPrefs.SetInt(this.achievementCode[1], 1);
        }
        else if (SlapCounter >= 1000 && PlayerPrefs.GetInt(this.achievementCode[2]) == 0) {
            GooglePlayServicesAndGameCenter.instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_4");
            PlayerPrefs.SetInt(this.achievementCode[2], 1);
        }
    }

    // Track PowerUp achievement
    private void TrackPowerUpPickUp() {
        PlayerPrefs.SetInt(AchievementTracker.POWERUP_COUNTER, PowerupCounter);
        // Slot 3 guards the second unlock ID; the unlock happens once 20 power-ups are reached.
        if (PowerupCounter >= 20 && PlayerPrefs.GetInt(this.achievementCode[3]) == 0) {
            GooglePlayServicesAndGameCenter.instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_2");
            PlayerPrefs.SetInt(this.achievementCode[3], 1);
        }
    }

    // Track Pickle achievement
    private void TrackPicklePickUp() {
        PlayerPrefs.SetInt(AchievementTracker.PICKLE_PICKUP, IsPicklePickUp);
        // Needs exactly 1; any other value, such as 2, unlocks nothing.
        if (IsPicklePickUp == 1 && PlayerPrefs.GetInt(this.achievementCode[4]) == 0) {
            GooglePlayServicesAndGameCenter.instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_5");
            PlayerPrefs.SetInt(this.achievementCode[4], 1);
        }
    }

    private void UpdateAchievementSaveFile() {
        // Creates each missing flag key as 0, leaving existing unlock flags untouched.
        for (int i = 0; i < achievementCode.Length; i++) {
            if (!PlayerPrefs.HasKey(this.achievementCode[i]))
                PlayerPrefs.SetInt(this.achievementCode[i], 0);
        }
    }
}
