/*
 * Drives a 2D player through its Rigidbody2D using the keyboard or on-screen buttons. In keyboard
 * mode, Update reads the Horizontal axis (-1 to 1) and FixedUpdate multiplies it by speed. In
 * mobile mode, the pointer methods set MoveLeft and MoveRight, MovementPlayerMobile stores plus or
 * minus speed directly, and FixedUpdate uses that value unscaled. Jumps need a ground overlap,
 * releasing jump early cuts upward speed, and with the default scales gravity doubles while
 * falling. Update also mirrors the player toward the movement direction and spins the wheels.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    private float speed = 8f;
    private float JumpingPower = 14f;
    private bool isFacingRight = true;
    public float gravityScale = 2.0f;
    public float fallingGravityScale = 4.0f;
    private float horizontal;
    public bool MoveLeft, MoveRight, IsMobile;
    public GameObject MobileButtons;
    private SpriteRenderer spriteRenderer;

    [SerializeField] private Rigidbody2D rb;
    [SerializeField] private Transform groundCheck;
    [SerializeField] private LayerMask groundlayer;
    [SerializeField] private GameObject Wheel1, Wheel2;


    void Start()
    {
        IsMobile = false;
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        if (spriteRenderer == null)
        {
            Debug.LogError("Player Sprite is missing a renderer");
        }
    }
    void Update()
    {
        if (IsMobile == true)
        {
            MobileButtons.SetActive(true);
         }


        if (IsMobile == false)
        {
            horizontal = Input.GetAxisRaw("Horizontal");
            MobileButtons.SetActive(false);

        }

        // This check runs in both modes, so keyboard jumping still works while mobile controls are
        // on.
        if (Input.GetButtonDown("Jump") && isGrounded())
        {
            rb.velocity = new Vector2(rb.velocity.x, JumpingPower);
        }

        // Releasing early keeps 70% of the upward speed, so 14 drops to 9.8 and the hop is
        // shorter.
        if (Input.GetButtonUp("Jump") && rb.velocity.y > 0f)
        {
            //The multiplication with 0.7 is to make it smoothed
            rb.velocity = new Vector2(rb.velocity.x, rb.velocity.y * 0.7f);
        }

        // Falling gravity scale
        if (rb.velocity.y >= 0)
        {
            // Lighter gravity applies while rising or at rest, and the heavier scale once falling.
            rb.gravityScale = gravityScale;
        }
        if (rb.velocity.y < 0)
        {
            rb.gravityScale = fallingGravityScale;
        }
        if (IsMobile == true)
        {
            MovementPlayerMobile();
        }

        Flip();
        WheelRotating();
    }
    private void FixedUpdate()
    {
        if (IsMobile == true)
        {
            // In mobile mode horizontal already holds plus or minus speed, so it is not multiplied
            // again.
            rb.velocity = new Vector2(horizontal, rb.velocity.y);
        }
        if(IsMobile == false)
        {
            rb.velocity = new Vector2(horizontal * speed, rb.velocity.y);
        }
    }

    private bool isGrounded()
    {
        // The player is grounded when any collider on groundlayer lies within 0.5 units of
        // groundCheck.
        return Physics2D.OverlapCircle(groundCheck.position, 0.5f, groundlayer);
    }

    private void Flip()
    {
        // The player flips only when input points against its facing, and zero input keeps the
        // current facing. Negating scale.x also mirrors every child, including the wheels.
        if (isFacingRight && horizontal < 0f || !isFacingRight && horizontal > 0f)
        {
            isFacingRight = !isFacingRight;
            Vector3 localScale = transform.localScale;
            localScale.x *= -1f;
            transform.localScale = localScale;
        }
    }

    private void WheelRotating()
    {
        if (horizontal < 0 || horizontal > 0)
        {
            // The wheels turn a fixed 5.5 degrees per frame while moving, so the spin rate follows
            // frame rate, not speed.
            Wheel1.transform.Rotate(0f, 0f, -5.5f, Space.Self);
            Wheel2.transform.Rotate(0f, 0f, -5.5f, Space.Self);
        }
    }

    /// <summary>
    /// This only switches the flag; Update shows or hides MobileButtons on the next frame.
    /// </summary>
    public void MobileToggle()
    {
        if (IsMobile)
        {
            IsMobile = false;
            Debug.Log(IsMobile);
            Debug.Log("Ismobile should be false");
        }
        else
        {
            if (!IsMobile)
            {
                IsMobile = true;
                Debug.Log(IsMobile);
                Debug.Log("Ismobile should be true");
            }
        }
    }

    /// <summary>
    /// Pointer handlers are ignored outside mobile mode, so a button held while the mode is
    /// switched off keeps its flag set.
    /// </summary>
    public void PointerDownLeft()
    {
        if (IsMobile)
        {
            MoveLeft = true;
        }
    }

    public void PointerUpLeft()
    {
        if (IsMobile)
        {
            MoveLeft = false;
        }
    }

    public void PointerDownRight()
    {
        if (IsMobile)
        {
            MoveRight = true;
        }
    }

    public void PointerUpRight()
    {
        if (IsMobile)
        {
            MoveRight = false;
        }
    }

    public void JumpButtonUp()
    {
        if (IsMobile)
        {
            if (rb.velocity.y > 0f)
            {
                //The multiplication with 0.7 is to make it smoothed
                rb.velocity = new Vector2(rb.velocity.x, rb.velocity.y * 0.7f);
            }
        }
    }

    public void JumpButtonDown()
    {
        if (IsMobile)
        {
            if (isGrounded())
            {
                rb.velocity = new Vector2(rb.velocity.x, JumpingPower);
            }
        }
    }

    private void MovementPlayerMobile()
    {
        // Left wins if both buttons are held.
        if (MoveLeft)
        {
            horizontal = -speed;
        }
        else
        {
            if (MoveRight)
            {
                horizontal = speed;
            }
            else
            {
                horizontal = 0;
            }
        }
    }
}
