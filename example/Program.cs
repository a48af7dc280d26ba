using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: loads Menu, clicks Login, plays one round of Seltevik and prints the
/// recap with what the ad and sign-in stand-ins recorded.
/// </summary>
public static class Program {
    const float FRAME = 0.02f;

    public static void Main() {
        Scenes.Register();
        // The scripts log every frame; only the summary is printed.
        TextWriter console = Console.Out;
        Console.SetOut(TextWriter.Null);

        SceneManager.LoadScene("Menu");
        Host.Frame(FRAME);
        Host.Frame(FRAME);
        GameObject.Find("Login").GetComponent<Button>().onClick.Invoke();

        SceneManager.LoadScene("Seltevik");
        Host.Frame(FRAME);
        Host.Frame(FRAME);
        AISpawner spawner = GameObject.Find("Spawner").GetComponent<AISpawner>();
        Scoring scoring = GameObject.Find("Scoring").GetComponent<Scoring>();
        // The player's slap script is not part of the project: a hit lands every half second.
        for (int frame = 0; SceneManager.GetActiveScene().name != "LevelRecap"; frame++) {
            if (frame % 25 == 0) {
                scoring.IncrementScore();
            }
            Host.Frame(FRAME);
        }
        Host.Frame(FRAME);

        Console.SetOut(console);
        Console.WriteLine("Music playing: " + GameObject.Find("JukeBox").GetComponent<AudioSource>().isPlaying);
        Console.WriteLine("Seals spawned: " + spawner.AiSealList.Count);
        foreach (string text in new string[] { "Slaps", "Score", "ScorePerSec", "Combos", "HighScore" }) {
            Console.WriteLine(GameObject.Find(text).GetComponent<TMPro.TextMeshProUGUI>().text);
        }
        Console.WriteLine("Ads and sign-in:");
        foreach (string record in Host.Records) {
            Console.WriteLine("  " + record);
        }
    }
}
