using UnityEngine.UI;
using UnityEngine;
using TMPro;

/// <summary>
/// Handles the speechbubble dialogue to make the AI have some personality
/// </summary>
public class Dialogue : MonoBehaviour
{

    public Image speechBubble;
    public TextMeshProUGUI shout;
    public string[] words;
    public Transform player;
    private float time;


    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        // Starts hidden. Update keeps the text's visibility matched to the bubble.
        speechBubble.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {

        //sets the dialogue's visibility to be the same as the speech box image so that the text only appears when needed
        shout.enabled = speechBubble.enabled;

        //updates the position of the speech bubble to be on top of the head
        speechBubble.transform.position = new Vector3(player.position.x, player.position.y + player.localScale.y / 2, player.position.z);

        //timed dialouge trigger
        if (speechBubble.enabled)
        {
            // A hit while the bubble is showing changes the word but does not restart this timer,
            // so the bubble still hides 0.75 s after it first appeared.
            time += Time.deltaTime;

            if (time > 0.75f)
            {
                speechBubble.enabled = false;
                time = 0;
            }
        }
    }

    /// <summary>
    /// Displays the text/dialogue randomly when the AI gets hit
    /// </summary>    
    void OnTriggerEnter2D(Collider2D collision)
    {

        GameObject other = collision.gameObject;
        if (other.CompareTag("AI"))
        {
            speechBubble.enabled = true;
            // The int overload of Random.Range excludes the upper bound, so every entry can be
            // chosen. An empty words array throws.
            int randomWord = Random.Range(0, words.Length);
            shout.text = words[randomWord];
        }
    }
}
