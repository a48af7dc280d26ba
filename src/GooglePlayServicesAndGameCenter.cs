/*
 * Keeps one instance across scene loads and forwards sign-in, achievement, leaderboard and UI
 * calls to Unity's Social API. Login stores the callback's result in the static
 * IsConnectedToGameServices. Logout signs out through Play Games and then clears that flag.
 * Reports only log whether they were accepted.
 */
using UnityEngine;
using GooglePlayGames;

/// <summary>
/// The game's one door to Google Play Games (Android) and Game Center (iOS), through Unity's social API
/// </summary>
public class GooglePlayServicesAndGameCenter : MonoBehaviour {
    public static GooglePlayServicesAndGameCenter instance;

    public static bool IsConnectedToGameServices;

    /// <summary>
    /// The first instance to start is kept and survives scene loads; any later copy, such as one
    /// built when Menu loads again, destroys itself.
    /// </summary>
    void Start() {
        if (instance == null) {
            instance = this;
        }
        else {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    public void Login() {
        Social.localUser.Authenticate((bool success) => {
            IsConnectedToGameServices = success;
        });
    }

    public void Logout() {
        PlayGamesPlatform.Instance.SignOut();
        IsConnectedToGameServices = false;
    }

    public void UnlockAchievement(string id) {
        // A progress of 100 reports the achievement as fully reached.
        Social.ReportProgress(id, 100.0f, (bool success) => {
            Debug.Log("Unlock " + id + ": " + success);
        });
    }

    public void PostLeaderBoard(string id, int score) {
        Social.ReportScore(score, id, (bool success) => {
            Debug.Log("Post " + score + " to " + id + ": " + success);
        });
    }

    public void ShowAchievement() {
        Social.ShowAchievementsUI();
    }

    public void ShowLeaderBoard() {
        Social.ShowLeaderboardUI();
    }
}
