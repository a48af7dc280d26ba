using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// This script will controll the way the music button is to be triggered.
/// It is based on it is the parent object.
/// </summary>
public class MusicButtonToggle : MonoBehaviour
{
    //ignore toggle to keep the button status the same when changing scenes.
    public static bool isCheckToggleIgnore;
    // Use this for initialization
    void Start () {
        // Logs and carries on if GameManager or its MusicPlayer is missing, for example when this
        // scene runs without the first scene.
        try
        {
            //toggle the music button.
            bool musicStatus = GameManager.instance.MusicPlayer.IsMute;
            // Setting isOn fires onValueChanged when the value changes, which calls
            // GameManager.MusicToggle. This flag makes that call skip the toggle.
            isCheckToggleIgnore = musicStatus;
            Debug.Log("check ignore: " + isCheckToggleIgnore);
            GetComponent<Toggle>().isOn = musicStatus;
            Invoke("ClearIgnoreBool", 0.1f);
        }
        catch(System.Exception e)
        {
            Debug.Log(e.Message);
        }
	}

    void Awake()
    {
        Toggle toggle = GetComponent<Toggle>();
        // Added in Awake, before Start sets isOn, so the sync in Start passes through this
        // listener.
        toggle.onValueChanged.AddListener((value) =>
        {
            //to keep music toggle same when changing scenes.
            GameManager.instance.MusicToggle();
        });
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    //change bool back to false.
    void ClearIgnoreBool()
    {
        Debug.Log("DID YOU RUNNN");
        // From here on, user clicks toggle the music again.
        isCheckToggleIgnore = false;
    }
}
