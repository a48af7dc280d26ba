using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles the log in in
/// </summary>
public class LoginButton : MonoBehaviour
{
    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            // No connection check is made here before calling Login.
            GooglePlayServicesAndGameCenter.instance.Login();
        });
    }
}
