using UnityEngine;

/// <summary>
/// Controls the enlargement of the ice patch, and falling motion.
/// Also controls the mass of the ice patch.
/// </summary>
public class IceScript : MonoBehaviour
{
    int contacts;
    public int limit;
    bool tooHeavy;
    public float fallDelay = 1;

    Vector3 scale;
    float weight;

    Rigidbody2D rb;

    float time;
    float fallIce;

    // Use this for initialization
    void Start()
    {
        contacts = 0;
        scale = transform.localScale;
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        transform.localScale = scale;
        // Mass follows the x scale: a floe scaled 2 weighs 2.
        weight = scale.x;
        rb.mass = weight;

        // More than limit seals make the floe wobble. Once crowding has lasted fallDelay seconds
        // in total, it falls. time is never reset, so separate crowded spells add up.
        if (contacts > limit)
        {
            // A random change of up to 1% each frame, so size and mass wander rather than return
            // to their start.
            scale *= Random.Range(0.99f, 1.01f);

            time += Time.deltaTime;

            if (time > fallDelay)
            {
                tooHeavy = true;
            }
        }

        // Once set, the fall cannot stop, and the parent is destroyed after 1.5 s.
        if (tooHeavy)
        {
            fallIce += Time.deltaTime;
            Fall();

            if (fallIce > 1.50f)
            {
                Destroy(transform.parent.gameObject);
            }
        }

    }

    /// <summary>
    /// When the number of seals on the ice reach the limit the ice patch falls
    /// </summary>
    void Fall()
    {
        transform.parent.Translate(new Vector3(0, -10, 0) * Time.deltaTime);
    }

    /// <summary>
    /// Adds the mass count to the ice patch
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "AI")
        {
            contacts++;
        }

    }

    /// <summary>
    /// Removes the mass count from the ice patch
    /// </summary>
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "AI")
        {
            contacts--;
        }

    }

}
