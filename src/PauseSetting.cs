using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Handles the game's pause function
/// </summary>
public class PauseSetting : MonoBehaviour
{

    GameObject[] pause;

    // Use this for initialization
    void Start()
    {
        SetPauseObject();
    }

    /// <summary>
    /// When the player pauses the game, the menus for pausing activates
    /// </summary>
    public void PauseGame()
    {
        // Needs GameManager.instance to exist.
        GameManager.instance.PauseGame();

        foreach (GameObject g in pause)
        {
            g.SetActive(true);
        }
    }

    /// <summary>
    /// Puts the game back into Unpause mode
    /// </summary>
    public void UnpauseGame()
    {
        GameManager.instance.UnpauseGame();

        foreach (GameObject g in pause)
        {
            g.SetActive(false);
        }
    }

    //Toggles Music
    public void ToggleMusic()
    {
        GameManager.instance.MusicToggle();
    }
    /// <summary>
    /// Changes the scene depending on what button is pressed.
    /// </summary>
    public void ChangeScene(string scene)
    {
        // Time.timeScale carries over to the loaded scene.
        SceneManager.LoadScene(scene);
    }

    void SetPauseObject()
    {
        // FindGameObjectsWithTag returns only active objects, so pause objects must start active.
        // They are hidden here and kept in the array so they can be shown again.
        pause = GameObject.FindGameObjectsWithTag("pause");
        foreach (GameObject g in pause)
        {
            g.SetActive(false);
        }
    }
}
