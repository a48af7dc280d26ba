using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The logout button for google sign
/// </summary>
public class LogoutButton : MonoBehaviour
{
    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            // Logout is requested only while connected; otherwise the click does nothing.
            if (GooglePlayServicesAndGameCenter.IsConnectedToGameServices)
            {
                GooglePlayServicesAndGameCenter.instance.Logout();
            }

        });
    }
}
