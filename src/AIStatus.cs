using UnityEngine;
using Anima2D;

/// <summary>
/// Keeps track of the AI and their status (ie, alive or dead)
/// </summary>
public class AIStatus : MonoBehaviour
{
    /// <summary>
    /// Start always overwrites this with 3, so a value set in the inspector is not kept.
    /// </summary>
    public int health;
    private bool isAlive;

    private GameObject ai;
    private SpriteMeshInstance[] spriteMeshes;

    private float deathTime;

    /// <summary>
    /// Seconds a corpse stays in the scene before it is destroyed.
    /// </summary>
    public const float DEATH_TIME_DELAY = 2f;
    private float timer;

    public int Health
    {
        get
        {
            return health;
        }
    }

    public bool IsAlive
    {
        get
        {
            return isAlive;
        }
    }
    // Use this for initialization
    void Start()
    {
        isAlive = true;
        health = 3;
        ai = this.gameObject;
        // Expects the first child to have at least four children, each with a SpriteMeshInstance;
        // fewer children makes GetChild throw.
        spriteMeshes = new SpriteMeshInstance[4];
        for (int i = 0; i < 4; i++)
        {
            spriteMeshes[i] = ai.transform.GetChild(0).GetChild(i).GetComponent<SpriteMeshInstance>();
        }
    }

    void Awake()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (isAlive)
        {
            Alive();
        }
        else
        {
            Death();
        }
    }

    /// <summary>
    /// AI logic (subject to change)
    /// </summary>
    private void Alive()
    {
        //AI shouldnt care about player in this stage
        if (health <= 0)
        {
            isAlive = false;
        }

        // Alpha under 1 marks the hit tint. After 0.25 s ChangeColor flips it back, for example
        // 0.85 to 1, and the flash stops.
        if (spriteMeshes[0].color.a < 1)
        {
            timer += Time.deltaTime;

            if (timer > 0.25f)
            {
                ChangeColor();
                timer = 0f;
            }
        }


    }

    /// <summary>
    /// Handles the AI's death (remove the corpse)
    /// </summary>
    private void Death()
    {
        // Runs every frame once dead, so these switches are reapplied until Destroy. The trigger
        // collider lets bodies pass through the corpse.
        deathTime += Time.deltaTime;
        GetComponent<PolygonCollider2D>().isTrigger = true;
        GetComponent<AIMovement>().enabled = false;
        transform.GetChild(0).GetComponent<Animator>().enabled = false;

        ResetColor();


        //destroy AI after a delay
        if (deathTime >= DEATH_TIME_DELAY)
        {
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Resets the AI back to its original color
    /// </summary>
    private void ResetColor()
    {
        foreach (SpriteMeshInstance t in spriteMeshes)
        {
            Color tempColor = t.color;
            tempColor.a = 0.85f;
            tempColor.g = 0f;
            tempColor.b = 0f;
            t.color = tempColor;
        }
        
    }

    /// <summary>
    /// Toggles the AI's hit color effect
    /// </summary>
    private void ChangeColor()
    {
        foreach (SpriteMeshInstance t in spriteMeshes)
        {
            Color tempColor = t.color;
            tempColor.a = (tempColor.a == 0.85f) ? 1 : 0.85f;
            tempColor.g = (tempColor.g == 0f) ? 1 : 0;
            tempColor.b = (tempColor.b == 0f) ? 1 : 0;
            t.color = tempColor;
        }
    }

    /// <summary>
    /// The damage logic when the player hits the AI.
    /// </summary>
    public void DamageAI(int damage, bool isSlap)
    {
        // One hit can take health below zero, and Alive then marks the AI dead. Once health is at
        // or below zero, a hit only marks it dead and is not counted as a slap.
        if (health > 0)
        {
            if (isSlap)
            {
                AchievementTracker.SlapCounter++;
            }

            health -= damage;
            ChangeColor();
        }
        else
        {
            isAlive = false;
        }

    }
}
