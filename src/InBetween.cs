using UnityEngine;

/// <summary>
/// Side-view controller for a scene without combat: run, flip and a single jump off the ground.
/// </summary>
public class InBetween : MonoBehaviour
{


    private Rigidbody2D Player;
    private Animator myAnimator;

  

    //movement

    [SerializeField]
    private float speed;

  
   
    private bool LookRight = true;
    private bool canMove = true;
    /// <summary>
    /// Starts true, so the first jump works before any ground contact has been seen.
    /// </summary>
    private bool canJump = true;






    // Start is called before the first frame update
    void Start()
    {
        Player = GetComponent<Rigidbody2D>();
        myAnimator = GetComponent<Animator>();
    }


    private void Update()
    {
        float horizontalInput = Input.GetAxis("Horizontal");
        Movement(horizontalInput);
        FlipPlayer(horizontalInput);
        RotatePlayerZaxis(horizontalInput);
        Jump();
    }

    void Movement(float horizontal)
    {
        if (canMove)
        {
            Player.velocity = new Vector2(speed * horizontal, Player.velocity.y);
            myAnimator.SetFloat("speed", Mathf.Abs(horizontal));
        }

    }

   

    void Jump()
    {
        if (Input.GetKeyDown(KeyCode.Space) && canJump)
        {
            canJump = false;
            // A 600 upward impulse, twice the arena jump.
            Player.AddForce(new Vector2(0, 600));
        }
    }

    //makes the playermodel facing the direction its going.
    void FlipPlayer(float horizontal)
    {
        if ((horizontal > 0 && !LookRight) || (horizontal < 0 && LookRight))
        {
            LookRight = !LookRight;

            // Flipping the x scale mirrors the sprite and its children instead of rotating the
            // object.
            Vector3 playersize = transform.localScale;
            playersize.x *= -1;
            transform.localScale = playersize;
        }

    }


    //Rotating player on a clamped z-axis
    void RotatePlayerZaxis(float horizonal)
    {




        Vector3 currentRotation = gameObject.transform.rotation.eulerAngles;
        Vector3 currentPosition = transform.localPosition;
        // Outside local x from -4 to 5 any tilt is cleared; inside, a tilt past 90 either way
        // resets to upright.
        if (currentPosition.x < -4 || currentPosition.x > 5)
        {
            transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        else
        {
            // eulerAngles reports z from 0 to 360, so a tilt the other way is read as negative here.
            if (currentRotation.z > 180)
            {
                currentRotation.z -= 360;
            }
            if (currentRotation.z > 90)
            {
                currentRotation.z = Mathf.Clamp(0, 0, 0);
                transform.rotation = Quaternion.Euler(currentRotation);
            }
            if (currentRotation.z < -90)
            {
                currentRotation.z = Mathf.Clamp(0, 0, 0);
                transform.rotation = Quaternion.Euler(currentRotation);

            }

        }




    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "ground")
        {
            // Only touching an object tagged "ground" lets the player jump again.
            canJump = true;
        }
    }

}
