/*
 * Pushes the assigned target away whenever anything on targetLayer overlaps a circle at slapCheck,
 * at most once every 0.25 seconds.
 */
using UnityEngine;

public class AISlap : MonoBehaviour
{
    private Rigidbody2D rb;
    public Transform slapCheck;
    public LayerMask targetLayer;
    private bool slapReady;
    private float timeElapsed;
    public float slapForce = 1000f;
    public GameObject target;
    private Rigidbody2D targetRb;
    private float slapRadius;
    private const float TIME_SLAP = 0.25f;

    void Start() {
        this.rb = this.GetComponent<Rigidbody2D>();
        // Reach grows with horizontal scale, e.g. scale 1 gives 1.5.
        this.slapRadius = this.rb.transform.localScale.x + 0.5f;       
    }

    void Update() {
        this.timeElapsed += Time.deltaTime;
        this.slapReady = Physics2D.OverlapCircle(slapCheck.position, this.slapRadius, targetLayer);
        Debug.Log(this.targetLayer);
        if (slapReady && this.timeElapsed >= TIME_SLAP)
        {
            this.Slap();
            this.timeElapsed = 0f;
        }
    }

    void Slap()
    {
        this.targetRb = this.target.GetComponent<Rigidbody2D>();

        // Only the horizontal offset counts: target at x 3 and seal at x 1 give (1, 0), so the
        // force is (1000, 1000) at default slapForce; equal x gives no sideways push.
        Vector2 direction = new Vector2(this.target.transform.position.x - this.transform.position.x, 0).normalized;

        this.targetRb.AddForce(new Vector2(direction.x * slapForce, slapForce));
    }
}
