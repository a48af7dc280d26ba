using UnityEngine;

/// <summary>
/// Plays the music on the JukeBox's AudioSource and keeps it across scenes
/// </summary>
public class MusicPlayer : MonoBehaviour {
    public static MusicPlayer instance;

    public bool IsMute {
        get {
            return GetComponent<AudioSource>().mute;
        }
    }

    void Start () {
        // The first JukeBox survives scene loads, as GameManager does; later copies destroy themselves.
        if (instance == null) {
            instance = this;
        } else {
            Destroy (gameObject);
            return;
        }

        DontDestroyOnLoad (this.gameObject);
    }

    public void PlaySound() {
        GetComponent<AudioSource>().Play();
    }

    public void ToggleMusic() {
        AudioSource audioSource = GetComponent<AudioSource>();
        audioSource.mute = !audioSource.mute;
    }
}
