/*
 * Drives the player through Rigidbody2D velocity in two modes: top-down, with gravity off and
 * four-way walking, or side-scrolling, with walking, jumping from a "Platform" surface and ladder
 * climbing. FixedUpdate refreshes the ground check, then either halts the body while static
 * canMove is false or runs the movement routine for the current mode. Each routine sets the
 * Animator bools isWalking, isBack, isFront, isJumping, isMovingUp and isClimbing. Static fields
 * outlive scene loads: scene-changing code sets the starting values before a load, and Start reads
 * them once and clears them.
 */
using UnityEngine;

public class Movements : MonoBehaviour
{
    // Enumeration des direction de depart du player lors du changement de scene
    public enum Direction
    {
        RIGHT,
        LEFT,
        DOWN,
        UP
    }
    private Rigidbody2D rb;
    private bool isGrounded;
    private Animator animator;
    private SpriteRenderer spriteRenderer;
    private bool isClimbing;
    private float ladderXPosition;
    private float walkSpeed = 2.0f;
    private float jumpForce = 4.0f;
    /// <summary>
    /// Static, so a value given by setCanClimb before a scene load is still there when the new
    /// player's Start runs. The ladder triggers also set it.
    /// </summary>
    private static bool canClimb = false;
    /// <summary>
    /// The way the hero faces, kept up to date by setDirection and the moves.
    /// </summary>
    private static Direction currentDirection = Direction.RIGHT;
    public static bool canMove = true;
    /// <summary>
    /// Empty means no spawn point. Otherwise it is the exact name of a GameObject that
    /// GameObject.Find must locate in the loaded scene.
    /// </summary>
    public static string startingSpawn = "";
    public static Vector3 startingPos = Vector3.zero;
    /// <summary>
    /// Set in Start. The static setDirection reads its Animator and SpriteRenderer, so it needs at
    /// least one player to have started.
    /// </summary>
    private static Movements currentInstance;

    public static Direction startingDirection;
    public bool isTopDownView;
    // Start is called before the first frame update
    void Start()
    {
        currentInstance = this;
        animator = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
        if (startingSpawn != "")
        {
            Vector3 newPos = GameObject.Find(startingSpawn).transform.position;
            // Only x and y are taken from the spawn point; the player keeps its own z depth.
            transform.position = new Vector3(newPos.x, newPos.y, transform.position.z);
            setDirection(startingDirection);
            // Cleared so a later load with no scene change request does not reuse the old spawn
            // point.
            startingSpawn = "";
        }
        // Cleared after use, so the position returned to after a fight applies to that load only;
        // Vector3.zero itself can never be used as a return point.
        if (startingPos != Vector3.zero)
        {
            transform.position = startingPos;
            setDirection(startingDirection);
            startingPos = Vector3.zero;
        }
        if (isTopDownView)
        {
            rb.gravityScale = 0;
        }
        // A flag carried over from the previous scene puts the player on a ladder at once.
        // ladderXPosition is still 0 on this new instance, so no centring happens.
        if (canClimb)
        {
            StartClimbing();
        }
    }
    private void FixedUpdate()
    {
        // The ground check runs before the canMove test, so isGrounded stays current even while
        // movement is frozen.
        isGrounded = IsGrounded();
        if (!canMove)
        {
            StopMoving();
            return;
        }
        Move();
    }
    void StopMoving()
    {
        rb.velocity = Vector2.zero;
        animator.SetBool("isWalking", false);
    }
    public static void setCanClimb(bool _canClimb)
    {
        canClimb = _canClimb;
    }
    public static Direction GetCurrentDirection()
    {
        return currentDirection;
    }
    public static void setDirection(Direction direction)
    {
        Animator animator = currentInstance.animator;
        SpriteRenderer spriteRenderer = currentInstance.spriteRenderer;
        currentDirection = direction;
        // Left and right only flip the sprite, while up and down only set the Animator bools.
        // Turning to UP after LEFT therefore keeps flipX true.
        switch (direction)
        {
            case Direction.RIGHT:
                spriteRenderer.flipX = false;
                break;
            case Direction.LEFT:
                spriteRenderer.flipX = true;
                break;
            case Direction.DOWN:
                animator.SetBool("isBack", false);
                animator.SetBool("isFront", true);
                break;
            case Direction.UP:
                animator.SetBool("isBack", true);
                animator.SetBool("isFront", false);
                break;
        }
    }
    /// <summary>
    /// The feet point is 0.32 below the pivot. A Platform collider touching a 0.05-radius circle
    /// there, roughly 0.27 to 0.37 below the pivot, counts as ground.
    /// </summary>
    bool IsGrounded()
    {
        // Taille du rayon de chaque cercles
        float circleRadius = 0.05f;

        // Position des sous du personnage
        Vector2 feetPosition = new Vector2(transform.position.x, transform.position.y - 0.32f);

        // Ayant le calque "Platform"
        int platformLayerMask = LayerMask.GetMask("Platform");

        // Vérification si un objet se trouve dans le cercle et porte le mask du calque "Platform"
        return Physics2D.OverlapCircle(feetPosition, circleRadius, platformLayerMask) != null;
    }
    void Climb()
    {
        if (canClimb)
        {
            // Climbing starts only when up or down is pressed inside a ladder trigger. After that,
            // each step goes to ClimbMovements. Leaving the trigger clears canClimb, and the next
            // step ends the climb.
            if (!isClimbing && (Input.GetKey(Controls.up) || Input.GetKey(Controls.down)))
            {
                StartClimbing();
            }
            else
            {
                ClimbMovements();
            }
        }
        else if(isClimbing)
        {
            StopClimbing();
        }
    }
    void StartClimbing()
    {
        // With gravity off and velocity zeroed, the body moves only through the transform steps in
        // ClimbMovements.
        rb.gravityScale = 0f;
        rb.velocity = Vector2.zero;
        isClimbing = true;
        animator.SetBool("isClimbing", true);
        animator.SetBool("isBack", true);
        animator.SetBool("isFront", false);
        // Centrer le player par rapport à l'échelle
        if (ladderXPosition != 0)
        {
            transform.position = new Vector3(ladderXPosition, transform.position.y, transform.position.z);
        }
    }
    void StopClimbing()
    {
        // Gravity goes back to 1 whatever value it held before the climb.
        rb.gravityScale = 1f;
        isClimbing = false;
        animator.SetBool("isClimbing", false);
        animator.SetBool("isBack", false);
        animator.SetBool("isFront", false);
    }
    void ClimbMovements()
    {
        if (Input.GetKey(Controls.up))
        {
            animator.SetBool("isWalking", true);
            // Each held step moves 0.03 units. The two-argument Vector3 constructor sets z to 0.
            transform.position = new Vector3(transform.position.x, transform.position.y + 0.03f);
        }
        else if (Input.GetKey(Controls.down))
        {
            animator.SetBool("isWalking", true);
            transform.position = new Vector3(transform.position.x, transform.position.y - 0.03f);
        }
        else
        {
            animator.SetBool("isWalking", false);
        }
    }
    void Move()
    {
        if (isTopDownView)
        {
            TopDownViewMovements();
        }
        else
        {
            SideScrollingMovements();
        }
    }
    void TopDownViewMovements()
    {
        bool isMoving = false;
        // Velocity is cleared every step, so the body stops as soon as the keys are released.
        // Horizontal input wins over vertical input, so there is no diagonal movement.
        rb.velocity = Vector3.zero;
        if (Input.GetKey(Controls.right) || Input.GetKey(Controls.left))
        {
            HorizontalMove(Input.GetKey(Controls.right));
            isMoving = true;
        }
        else if (isTopDownView && (Input.GetKey(Controls.up) || Input.GetKey(Controls.down)))
        {
            VerticalMove(Input.GetKey(Controls.up));
            isMoving = true;
        }
        if (!isMoving)
        {
            Idle();
        }
    }
    void SideScrollingMovements()
    {
        bool isMoving = false;
        if ((Input.GetKey(Controls.right) || Input.GetKey(Controls.left)))
        {
            // When both keys are held, right wins, because the flag passed in is the right key's
            // state.
            HorizontalMove(Input.GetKey(Controls.right));
            isMoving = true;
        }
        if ((Input.GetKey(Controls.jump)) && isGrounded)
        {
            Jump();
            isMoving = true;
        }
        // While airborne the step counts as moving. Without this, Idle would zero the velocity and
        // cancel the fall or the jump arc.
        if (!isGrounded)
        {
            JumpingAnimation();
            isMoving = true;
        }
        else
        {
            animator.SetBool("isJumping", false);
        }
        // Climb runs after the walk and jump handling each step. Because StartClimbing zeroes
        // velocity, a climb start overrides this step's horizontal speed.
        Climb();
        if (!isMoving)
        {
            Idle();
        }
    }
    void VerticalMove(bool isUp)
    {
        animator.SetBool("isWalking", true);
        // Moving vertically changes the facing without touching flipX, so the sprite keeps its
        // last left or right flip.
        currentDirection = isUp ? Direction.UP : Direction.DOWN;
        if (isUp)
        {
            animator.SetBool("isBack", true);
            animator.SetBool("isFront", false);
            rb.velocity = new Vector3(rb.velocity.x, walkSpeed, 0.0f);
        }
        else
        {
            animator.SetBool("isBack", false);
            animator.SetBool("isFront", true);
            rb.velocity = new Vector3(rb.velocity.x, -walkSpeed, 0.0f);
        }
    }

    void HorizontalMove(bool isRight)
    {
        animator.SetBool("isWalking", true);
        animator.SetBool("isBack", false);
        animator.SetBool("isFront", false);
        if (isRight)
        {
            rb.velocity = new Vector3(walkSpeed, rb.velocity.y, 0.0f);
        }
        else
        {
            rb.velocity = new Vector3(-walkSpeed, rb.velocity.y, 0.0f);
        }
        spriteRenderer.flipX = !isRight;
        currentDirection = isRight ? Direction.RIGHT : Direction.LEFT;
    }
    void Jump()
    {
        rb.velocity = new Vector3(rb.velocity.x, jumpForce, 0.0f);
    }
    void JumpingAnimation()
    {
        animator.SetBool("isWalking", false);
        animator.SetBool("isJumping", true);
        // At exactly zero vertical speed both tests pass, and the second one leaves isMovingUp
        // false.
        if (rb.velocity.y >= 0)
        {
            animator.SetBool("isMovingUp", true);
        }
        if (rb.velocity.y <= 0)
        {
            animator.SetBool("isMovingUp", false);
        }
    }
    void Idle()
    {
        // Zeroes the vertical speed as well. Side-scrolling mode reaches this only when the player
        // is grounded.
        rb.velocity = new Vector3(0, 0, 0);
        animator.SetBool("isWalking", false);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<Ladder>() != null)
        {
            canClimb = true;
            // Stores the ladder's x for StartClimbing to snap the player onto it.
            ladderXPosition = collision.gameObject.transform.position.x;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.GetComponent<Ladder>() != null)
        {
            canClimb = false;
        }
    }
}
