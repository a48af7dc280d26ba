using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Handles the game's overall status and some management on Music
/// </summary>
public class GameManager : MonoBehaviour {
	public static GameManager instance;

    private MusicPlayer musicPlayer;

	//For music
	private  string currentScene;
	private  string pastScene;

    //access from other scripts
    public MusicPlayer MusicPlayer
    {
        get
        {
            return musicPlayer;
        }

    }

    // Use this for initialization
    void Start () {
		// The first instance survives scene loads. Copies from later scenes destroy themselves and
		// return before looking up JukeBox.
		if (instance == null) {
			instance = this;
		} else {
			Destroy (gameObject);
			return;
		}

		DontDestroyOnLoad (this.gameObject);
        // Needs an object named JukeBox with a MusicPlayer in the scene where the first instance
        // starts.
        musicPlayer = GameObject.Find("JukeBox").GetComponent<MusicPlayer>();

    }
	
	// Update is called once per frame
	void Update () {
		currentScene = SceneManager.GetActiveScene ().name;

		if (currentScene != pastScene) {
			SetMusicForScene ();
		}
		pastScene = currentScene;
	}

    /// <summary>
    /// Sets the music to play per scene
    /// </summary>
	void SetMusicForScene()
	{
		switch (SceneManager.GetActiveScene ().name) 
		{
		case "Menu":
                musicPlayer.PlaySound();
			break;
		case "Seltevik":
		case "Evrofen":
                musicPlayer.PlaySound();
			break;
		default:
			break;
		}
	}

	//PAUSE GAME
	public void PauseGame()
	{
		// A timeScale of 0 stops everything driven by Time.deltaTime, including the round clock
		// and combo timers. Update still runs.
		Time.timeScale = 0;

	}

	public void UnpauseGame()
	{
		Time.timeScale = 1;
	}

    /// <summary>
    /// The ON/OFF toggle for music
    /// </summary>
	public void MusicToggle()
	{
        // While MusicButtonToggle is syncing its Toggle to the saved mute state, this call is
        // skipped so the sync does not flip the music.
        Debug.Log("Toggle music");
		if(!MusicButtonToggle.isCheckToggleIgnore)
        {
            musicPlayer.ToggleMusic();
        }

	}

}
