/*
 * Drives the arena player from the keyboard. Each frame Update runs walking, facing, tilt
 * correction, attack, block and jump, in that order. Walking and blocking share canMove, so a held
 * block stops walking until E is released. Blocking draws on a meter, blockCoolDown, which starts
 * at 3 seconds. Jumping is armed only by touching an object tagged "ground", so no jump is
 * possible before the first landing.
 */
using UnityEngine;

public class ArenaCombatControl : MonoBehaviour
{



    private Rigidbody2D Player;
    private Animator myAnimator;

    public float original;


    //movement

    [SerializeField]
    private float speed;



    private bool canJump;
    private bool canRefill;
    private float attackSpeedCooldown;
    private float blockCoolDown;
    private bool LookRight = true;
    private bool canMove = true;
    private bool canBlock = true;

    void Start()
    {
        Player = GetComponent<Rigidbody2D>();
        myAnimator = GetComponent<Animator>();
        blockCoolDown = 3;
    }


    private void Update()
    {
        float horizontalInput = Input.GetAxis("Horizontal");
        Movement(horizontalInput);
        FlipPlayer(horizontalInput);
        RotatePlayerZaxis(horizontalInput);
        Attack();
        Block();
        Jump();
    }

    





    void Movement(float horizontal)
    {
        if (canMove)
        {
            // Only x comes from input; y keeps the body's own velocity, so gravity and the jump
            // force still act. For example, speed 5 and axis 0.5 give 2.5 units per second.
            Player.velocity = new Vector2(speed * horizontal, Player.velocity.y);
            myAnimator.SetFloat("speed", Mathf.Abs(horizontal));
        }

    }

    //*************************************************************
    //Attack()
    //attack using space. 

    void Attack()
    {
        attackSpeedCooldown -= Time.deltaTime;
        if (Input.GetKeyDown(KeyCode.Space) && attackSpeedCooldown <= 0)
        {
            // One second between attacks, as in the town.
            attackSpeedCooldown = 1f;
            myAnimator.SetBool("attack", true);

        }
        else
        {
            // The attack flag is true only in the frame of an accepted press and is cleared on the
            // next frame, so the animator sees a one-frame pulse.
            myAnimator.SetBool("attack", false);
        }
    }

    //*************************************************************
    //block()
    //while holding 'E' you block, when key is released you stand up

    void Block()
    {

        // Holding E drains the meter, and below zero blocking locks. While locked, the meter
        // refills and unlocks once it passes 3. Releasing E restores walking and also refills the
        // meter up to 3. With E held from a full meter, a block lasts about 3 seconds and the
        // lockout about 3 more.
        if (canBlock && Input.GetKey(KeyCode.E))
        {
            Debug.Log("blocking");
            myAnimator.SetBool("block", true);
            // Movement already ran this frame, so this overrides its velocity, and clearing
            // canMove stops it on later frames.
            Player.velocity = Vector2.zero;
            canMove = false;
            canRefill = false;
            blockCoolDown -= Time.deltaTime;


        }

        if (blockCoolDown < 0)
        {

            canRefill = false;
            canBlock = false;

        }
        
        if (!canBlock)
        {
            Debug.Log("filling");
            myAnimator.SetBool("block", false);
            blockCoolDown += Time.deltaTime;

        }

        if (blockCoolDown > 3)
        {
            Debug.Log("true");
            canBlock = true;


        }

        if (Input.GetKeyUp(KeyCode.E))
        {
            Debug.Log("KeyOff");
            myAnimator.SetBool("block", false);
            canMove = true;
            canRefill = true;


        }



        if (canRefill && blockCoolDown < 3)
        {


            blockCoolDown += Time.deltaTime;

        }

    }


    void Jump()
    {
        if (Input.GetKeyDown(KeyCode.W) && canJump)
        {
            canJump = false;
            // This is a single upward force of 300 in the default force mode. canJump stays false
            // until the next "ground" contact, so pressing W in the air does nothing.
            Player.AddForce(new Vector2(0,300));
        }
    }

    //makes the playermodel facing the direction its going.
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


    //Rotating player on a clamped z-axis
    void RotatePlayerZaxis(float horizonal)
    {




        Vector3 currentRotation = gameObject.transform.rotation.eulerAngles;
        Vector3 currentPosition = transform.localPosition;
        // Outside local x from -4 to 5 the tilt is cleared outright. Inside that range, only a
        // tilt past 90 degrees either way is reset: z 100, or 200 read as -160, goes upright,
        // while z 350, read as -10, stays.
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
            canJump = true;
        }
    }

}
