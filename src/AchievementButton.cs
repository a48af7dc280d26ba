/*
 * Adds a click listener to the attached Button at Start; each click opens the achievement view,
 * but only while game services are connected.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the achievements when clicked
/// </summary>
public class AchievementButton : MonoBehaviour
{
    private void Start()
    {
        GetComponent<Button>().onClick.AddListener(() =>
        {
            if (GooglePlayServicesAndGameCenter.IsConnectedToGameServices)
            {
                GooglePlayServicesAndGameCenter.instance.ShowAchievement();
            }
        });

    }
}
