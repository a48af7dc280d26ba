using UnityEngine;

/// <summary>
/// Manages the AI targeting system
/// </summary>
public class AITargetSystem : MonoBehaviour
{
    public GameObject player;
    private GameObject defaultTarget;
    private AISpawner aiSpawner;

    private bool isPlayerEnter;

    void Start()
    {
        // Relies on sibling order: the parent's child 0 holds the AISpawner and child 2 is the
        // default target.
        defaultTarget = transform.parent.GetChild(2).gameObject;
        aiSpawner = transform.parent.GetChild(0).GetComponent<AISpawner>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// If the player enters the AI targeting collider, it becomes the target.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            ChangeTarget(player);

            isPlayerEnter = true;
        }

    }

    /// <summary>
    /// Once the player exists the range, the default target of the ai is  revised
    /// </summary>
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            ChangeTarget(defaultTarget);

            isPlayerEnter = false;
        }


    }


    /// <summary>
    /// Changes the AI target
    /// </summary>

    void ChangeTarget(GameObject target)
    {

        // Sets the spawner's Target and the movement and slap targets of every seal already in its
        // list, so they agree on one target.
        aiSpawner.Target = target;

        for (int i = 0; i < aiSpawner.AiSealList.Count; i++)
        {
            aiSpawner.AiSealList[i].GetComponent<AIMovement>().target = target;
            aiSpawner.AiSealList[i].GetComponent<AISlap>().target = target;
        }
    }
}
