/*
 * Drives an AI seal toward its target: each frame it tests for ground, and while grounded it sets
 * its horizontal velocity toward the target and adds an upward jump force, each on its own random
 * timer of 1 or 2 seconds. It then passes the horizontal velocity to
 * PlayerMovement.ChangeOrientation and feeds jump state and speed to the first child's Animator.
 */
using UnityEngine;

public class AIMovement : MonoBehaviour {
    private Rigidbody2D rb;
    public float speed;
    public float jumpForce;

    private float dirDelay, jumpDelay; // delay every time its gonna change direction

    private bool grounded, isJump;
    public Transform groundCheck;
    private float checkRadius;
    public LayerMask whatIsGround;
    public GameObject target;

    Animator animator;

    private float dirTime, jumpTime;

    // Main START
    void Start () {
        this.rb = this.GetComponent<Rigidbody2D>();
        this.animator = this.transform.GetChild(0).GetComponent<Animator>();

        // Ground probe radius grows with horizontal scale, e.g. scale 1 gives 1.25.
        checkRadius = this.rb.transform.localScale.x + 0.25f;
        // Integer Random.Range excludes its max, so each delay is 1 or 2 seconds.
        this.jumpDelay = Random.Range(1, 3);
        this.dirDelay = Random.Range(1, 3);
    }

	//---------------------------------------------------------------
    // Main update
    void Update () {
        grounded = Physics2D.OverlapCircle(groundCheck.position, checkRadius, whatIsGround);

        this.dirTime += Time.deltaTime;
        this.jumpTime += Time.deltaTime;

        Vector2 dir = (transform.position - target.transform.position).normalized;
        if (this.grounded) {
            // Change to opposite direction and a certain speed
            if (this.dirTime > this.dirDelay) {
                // dir points from target to seal, so -dir.x heads toward the target: seal at x 0
                // and target at x 5 at equal height gives +speed.
                this.rb.velocity = new Vector2(-dir.x * speed, this.rb.velocity.y);
                this.dirDelay = Random.Range(1,3);
                this.dirTime = 0f;
            }

            if (this.jumpTime > this.jumpDelay) {
                rb.AddForce(new Vector2(0, jumpForce));
                isJump = true;
                this.jumpDelay = Random.Range(1,3);

                this.jumpTime = 0f;
            }
        } else {
            isJump = false;
        }

        PlayerMovement.ChangeOrientation(this.rb.velocity.x, transform);

        animator.SetBool("isJump", isJump);
        animator.SetFloat("speed", Mathf.Abs(this.rb.velocity.x));
    }
}
