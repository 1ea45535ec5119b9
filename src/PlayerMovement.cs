/*
 * Moves the player on both axes from keyboard input, as in a top-down view, and drives its
 * animator. Each frame Update runs movement, facing, tilt correction, attack and block, in that
 * order. Block shares canMove with movement, so pressing E stops the body until E is released.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    


    private Rigidbody2D Player;
    private Animator myAnimator;
  
    //movement

    [SerializeField]
    private float speed;

    private float attackSpeedCooldown;
    private bool LookRight = true;
    private bool canMove = true;

   

    // Start is called before the first frame update
    void Start()
    {
        Player = GetComponent<Rigidbody2D>();
        myAnimator = GetComponent<Animator>();
}


    private void Update()
    {
        float horizontalInput = Input.GetAxis("Horizontal");
        float verticalInput = Input.GetAxis("Vertical");
        Movement(horizontalInput, verticalInput);
        FlipPlayer(horizontalInput);
        RotatePlayerZaxis(horizontalInput);
        attack();
        block();
    }

    void Movement(float horizontal, float vertical)
    {
        if (canMove)
        {
            // Both velocity components come from input and overwrite the physics values each
            // frame. The animator speed is the sum of both axis sizes, from 0 to 2; full diagonal
            // input gives 2.
            Player.velocity = new Vector2(speed * horizontal, speed * vertical);
            myAnimator.SetFloat("speed", Mathf.Abs(horizontal) + Mathf.Abs(vertical));
        }

    }


    void attack()
    {
        attackSpeedCooldown -= Time.deltaTime;
        // A press is accepted at most once per second, and the attack flag stays true only in that
        // frame.
        if(Input.GetKeyDown(KeyCode.Space) && attackSpeedCooldown <= 0)
        {
            attackSpeedCooldown = 1f;
            myAnimator.SetBool("attack", true);
            
        }
        else
        {
            myAnimator.SetBool("attack", false);
        }
    }

    void block() {
        // GetKeyDown zeroes velocity once. Movement already ran this frame, and canMove false
        // keeps it from moving the body until E is released.
        if (Input.GetKeyDown(KeyCode.E))
        {
            myAnimator.SetBool("block", true);
            Player.velocity = Vector2.zero;
            canMove = false;
        }

        if (Input.GetKeyUp(KeyCode.E))
        {
            myAnimator.SetBool("block", false);
            canMove = true;
        }


    }

    void FlipPlayer(float horizontal)
    {
        if ((horizontal > 0 && !LookRight )|| (horizontal < 0 && LookRight))
        {
            LookRight = !LookRight;

            Vector3 playersize = transform.localScale;
            playersize.x *= -1;
            transform.localScale = playersize;
        }

    }


    void RotatePlayerZaxis(float horizonal)
    {




        Vector3 currentRotation = gameObject.transform.rotation.eulerAngles;
        Vector3 currentPosition = transform.localPosition;
        // Outside local x from -4 to 5 any tilt is cleared; inside, a tilt past 90 either way
        // resets to upright.
        if (currentPosition.x < -4 || currentPosition.x > 5)
        {
            transform.localRotation = Quaternion.Euler(0, 0, 0 );
        }
        else
        {
            // eulerAngles reports z from 0 to 360, so a tilt the other way is read as negative here.
            if (currentRotation.z > 180)
            {
                currentRotation.z -= 360;
            }
            // A z of 100, or 200 read as -160, resets to upright; 350, read as -10, stays.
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

}
