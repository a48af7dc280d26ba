using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// On collision of the player/AI with the edge, it destroys it
/// </summary>
public class EdgeScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Destroys AI/player once it hits the rim of the map
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        GameObject other = collision.gameObject;
        if (other.CompareTag("AI"))
        {
            // Seals are removed directly, without going through the AIStatus death delay.
            Destroy(other);
        }

        if (other.CompareTag("Player"))
        {
            // Needs an active object named Timer that carries a TimerUI.
            GameObject timer = GameObject.Find("Timer");
            timer.GetComponent<TimerUI>().EndGame();
        }
    }
}
