/*
 * Moves the player on a 2D plane through a CharacterController. Each frame it reads horizontal
 * input, applies jump, double jump and gravity to a vertical speed kept between frames, flips the
 * model to face its travel, and pins z to a per-scene value. Movement stops while health is 0 or
 * less. Horizontal input is zeroed while the action flag set through SetAction is on.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    [SerializeField]

    private float movementSpeed = 10f;

    [SerializeField]

    private float jumpSpeed = 2f;

    [SerializeField]

    private float gravity = 4.5f;

    CharacterController controller;

    /// <summary>
    /// Vertical speed carried across frames. Gravity lowers it only while airborne, and a jump
    /// overwrites it.
    /// </summary>
    float directionY;

    bool doublejump = true;

    /// <summary>
    /// True while the model is turned 180 degrees to face negative x. Both Rotate and the automatic
    /// flip toggle it, which keeps it in step with the transform.
    /// </summary>
    bool rotated;

    Animator animator;

    CharacterStats stats;

    int spec;

    bool isInAction;

    /// <summary>
    /// Indexed by build index minus 1: scene 1 pins z at 0, and scene 2 pins it at -20.
    /// </summary>
    private float [] fixedZ = {0, -20};

    void Start()
    {
        controller = GetComponent<CharacterController>();
        this.stats = this.GetComponent<CharacterStats>();
        animator = GetComponent<Animator>();
        this.spec = this.GetComponent<PlayerCombat>().GetSpec();
    }

    // Update is called once per frame
    void Update()
    {
        this.spec = this.GetComponent<PlayerCombat>().GetSpec();
        animator.SetFloat("Speed",Mathf.Abs(controller.velocity.x));
        if(stats.GetCurrentHealth() > 0)
            UpdateVelocity();

        transform.position = new Vector3(transform.position.x, transform.position.y, 
            fixedZ[UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex - 1]);
    }

    void UpdateVelocity()
    {
        float directionX = Input.GetAxis("Horizontal");

        if(isInAction)
        {
            directionX = 0;
        }

        Vector3 velocity = new Vector3(directionX, 0, 0);

        if(Input.GetButtonDown("Jump"))
        {
            if(controller.isGrounded)
            {
                animator.SetTrigger("Jump");
                // Speeds are scaled by movementSpeed at the Move call. A ground jump starts at 2 ×
                // 10 = 20 units/s upward, and a double jump at 1.5 × 10 = 15.
                directionY = jumpSpeed; 
                doublejump = true;
            }
            else if(doublejump)
            {
                animator.SetTrigger("DoubleJump");
                directionY = jumpSpeed * .75f;
                doublejump = false;
            }
        }

        if(!controller.isGrounded)
        {
            animator.SetBool("Grounded", false);
            directionY -= gravity * Time.deltaTime;
            
        }
        else
            animator.SetBool("Grounded", true);

        velocity.y = directionY;

        // Facing follows the controller's actual velocity from the last move, not the input, so a
        // player who is not moving on x keeps facing the same way.
        if (controller.velocity.x < 0 && !rotated)
        {
            this.transform.Rotate(0, 180, 0, Space.World);
            rotated = true;
        }
        else if (controller.velocity.x > 0 && rotated)
        {
            this.transform.Rotate(0, 180, 0, Space.World);
            rotated = false;
        }

        controller.Move(velocity * movementSpeed * Time.deltaTime);
    }

     public bool GetRotation(){
        return this.rotated;
    }

     public void Rotate(){
        this.transform.Rotate(0,180, 0, Space.World);
        if(this.rotated)
            rotated = false;
        else
            rotated = true;
    }

    public void SetAction(bool setter)
    {
        this.isInAction = setter;
    }

    public bool GetAction()
    {
        return this.isInAction;
    }
}
