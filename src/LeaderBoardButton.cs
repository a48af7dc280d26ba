using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Calls on leader board button when clicked
/// </summary>
public class LeaderBoardButton : MonoBehaviour
{
    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            // Does nothing unless game services are connected.
            if (GooglePlayServicesAndGameCenter.IsConnectedToGameServices)
            {
                GooglePlayServicesAndGameCenter.instance.ShowLeaderBoard();
            }
        });

    }
}
