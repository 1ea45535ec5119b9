/*
 * Enemy behaviour driven by a decision tree. Start rolls random stats, finds the object tagged
 * "Player" and builds the tree; Update then walks the tree from root. Until an action sets
 * actionDelay, the tree is searched every frame, and after that only every searchDelay seconds.
 * Decisions read the distance to the player, both healths against their values at Start, and how
 * often Space was pressed. Leaf actions set animator parameters and move the body by position,
 * velocity or force.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour
{
    public DecisionTree root;
    private Transform target;
    private Rigidbody2D Player;
    private Rigidbody2D Enemy;
    private Animator myAnimator;
    private float speed = 1f;
    public float searchDelay = 0.2f;

    public float enemyHealth;


    public float original;
    public float playerHealth;
    public float playerHealthOriginal;

    private bool LookRight;
    public bool set;

    private float attackSpeed;






    private float spaceBarCounter;
    private float coolDown;
    public bool actionDelay;
    public float searchCoolDown;

    public float aggressiveTimer;
    public bool aggressiveCheck;
    public bool isAggressive;


    public float randomActionCoolDown;

    public float randomAction;

    public float randomAcioionSpeed;





    // Start is called before the first frame update
    void Start()
    {



        aggressiveTimer = 5f;


        // attackSpeed is a float roll of 3 to 5 seconds between attacks. The integer rolls below
        // exclude their upper bound, so randomAcioionSpeed is 1 to 4 and enemyHealth is 50 to 499.
        attackSpeed = Random.Range(3.0f, 5.0f);

        randomAcioionSpeed = Random.Range(1, 5);

        randomAction = randomAcioionSpeed;


        enemyHealth = Random.Range(50, 500);
        original = enemyHealth;

        playerHealth = PlayerStats.getHealth();
        playerHealthOriginal = playerHealth;

        root = new DecisionTree();

        target = GameObject.FindGameObjectWithTag("Player").transform;

        myAnimator = GetComponent<Animator>();
        Enemy = GetComponent<Rigidbody2D>();



        BuildDecisionTree();



    }


    void Update()
    {
        AggressiveCoolDown();


        coolDown -= Time.deltaTime;
        randomActionCoolDown -= Time.deltaTime;
        // a_attack, a_block, the jumps and the random actions set actionDelay, and this class
        // never clears it. With searchDelay 0.2 the tree then runs about five times a second, and
        // each chosen action holds between searches. searchCoolDown starts at 0, so the first
        // delayed search is immediate.
        if (actionDelay)
        {
            searchCoolDown -= Time.deltaTime;
            if (searchCoolDown <= 0)
            {
                searchCoolDown = searchDelay;
                root.search();
            }

        }
        else
        {
            root.search();
        }



    }

    public void AggressiveCoolDown()
    {


        // Each Space press adds to the counter and starts the 5-second window; later presses do
        // not restart it. When the window runs out, the counter and timer reset. For example, six
        // presses within 5 seconds of the first make d_isPlayerAggresive true.
        if (Input.GetKeyDown(KeyCode.Space))
        {

            spaceBarCounter++;
            aggressiveCheck = true;




        }

        if (aggressiveCheck)
        {

            aggressiveTimer -= Time.deltaTime;
        }
        if (aggressiveTimer <= 0)
        {
            aggressiveCheck = false;

            spaceBarCounter = 0;
            aggressiveTimer = 5;


        }



    }



    public void ChangeHealthBare(int damage)
    {
        GameObject box = GameObject.Find("healthbarFulle");

        // damage is divided by the starting health as a float, so each point takes 0.3/original
        // off the x scale. With original 200, one hit shrinks it by 0.0015. PlayerHealth sends
        // ApplyDamageE first, so the check below sees the already lowered health.
        float scaleX = box.transform.localScale.x - (damage / original * 0.3f);
            

        box.transform.localScale = new Vector3(scaleX, 0.3f, 1f);
        
      if(enemyHealth <= 0)
        {

            box.GetComponent<SpriteRenderer>().enabled = false;

        }
    }

    public void ApplyDamageE(int damage)
    {
        enemyHealth -= damage;
        if (enemyHealth <= 0)
        {

            Destroy(gameObject);
        }
    }




    //Is Player Attacking
    public bool d_isPlayerAttacking()
    {
        // GetKeyDown holds only in the frame of the press, and once actionDelay is set the tree
        // runs only every searchDelay seconds, so a press between searches is not seen here.
        if (Input.GetKeyDown(KeyCode.Space) && Vector3.Distance(transform.position, target.position) < 6)
        {
            return true;
        }
        return false;
    }

    //In Attack Range
    public bool d_inAttackRange()
    {
        // Returns true when the player is more than 1 and less than 1.5 units away, or when an
        // earlier search set isAggressive. Once aggressive, the root keeps going left, where
        // d_isPlayerAggresive re-evaluates the flag. The animator changes here happen while the
        // tree is walked, before any action runs.
        if (Vector3.Distance(transform.position, target.position) < 1.5f && Vector3.Distance(transform.position, target.position) > 1f)
        {


            myAnimator.SetFloat("speed", 0f);
            return true;
        }

        else if (isAggressive)
        {
            myAnimator.SetBool("block", true);
            return true;
        }

        myAnimator.SetBool("attack", false);
        myAnimator.SetBool("block", false);
        return false;
    }


    public bool d_isPlayerTooClose()
    {

        // Under 1 unit this returns false, which the tree maps to moving away; otherwise it
        // returns true, which maps to moving toward the player.
        if (Vector3.Distance(transform.position, target.position) < 1f)
        {
            myAnimator.SetFloat("speed", 1f);

            return false;

        }

        return true;
    }



    public bool d_isPlayerAggresive()
    {

        if(spaceBarCounter > 5 && aggressiveTimer > 0)
        {
            isAggressive = true;
            Debug.Log("Aggressive");

            return true;
        }

        else
        {

            isAggressive = false;
            Debug.Log("Not Aggresive");
            return false;


        }

    }


    //Is Player Blocking
    public bool d_isPlayerBlocking()
    {
        if (Input.GetKeyDown(KeyCode.E) && Vector3.Distance(transform.position, target.position) < 6)
        {
            return false;
        }
        return true;
    }

    //is playerHP low
    public bool d_isPlayerHpLow()
    {


        // Low means below half the value read at Start. With a start of 10, a current value of 4
        // is low and 5 is not.
        if (playerHealthOriginal / 2 > PlayerStats.getHealth())
        {

            return true;
        }


        return false;
    }

    //Is HP low
    public bool d_isHpLow()
    {
        if (original / 2 > enemyHealth)
        {

            return true;
        }


        return false;
    }

    //random decision 75% for a truth
    public bool d_randomDecision75()
    {

        // The integer roll gives 1 to 4, and only 1 returns false, so three of four outcomes are
        // true.
        int randomDecision = Random.Range(1, 5);

        if (randomDecision == 1)
        {

            return false;
        }

        return true;
    }


    //attack
    public void a_attack()
    {

        actionDelay = true;
        myAnimator.SetFloat("speed", 0f);
        // The attack flag rises only once coolDown, which Update lowers every frame, has run out;
        // calls in between clear it.
        if (coolDown <= 0)
        {
            coolDown = attackSpeed;
            Debug.Log("attacking");
            myAnimator.SetBool("attack", true);

            Enemy.velocity = Vector2.zero;
        }

        else
        {
            myAnimator.SetBool("attack", false);
        }

    }

    //push
    public void a_push()
    {

        actionDelay = true;
        Player.AddForce(new Vector2(-250, 500));
     

        


    }




    //superattack for agressive
    public void a_superAttack()
    {

        myAnimator.SetFloat("speed", 0f);
        Debug.Log("attacking");
        myAnimator.SetBool("attack", true);





    }

    //jump Back
    public void a_jumpBack()


    {
        actionDelay = true;
        Enemy.AddForce(new Vector2(-250, 500));

       
    }



    //jump
    public void a_jump()
    {
        actionDelay = true;
        Enemy.AddForce(new Vector2(0, 500));

    }




    //block
    public void a_block()
    {
        Debug.Log("Block");
        actionDelay = true;
        myAnimator.SetBool("attack", false);

        myAnimator.SetBool("block", true);

        Enemy.velocity = Vector2.zero;

    }


    //random Action good for unpredictable mode
    public void a_randomAction()
    
    {
        // The roll gives 0 to 249: 0 to 124 blocks (half), 125 to 225 attacks (101 values), and
        // 226 to 249 jumps back (24 values). Nothing happens until randomActionCoolDown has run
        // out, and it is then reset to randomAction.
        var randomEvent = Random.Range(0, 250);


        
        
        actionDelay = true;

        if (randomActionCoolDown <= 0)
        {

            Debug.Log(randomEvent);
            randomActionCoolDown = randomAction;

            if (randomEvent < 125)
            {
                a_block();
             

            }

                        
                else if (randomEvent > 225)
            {
                a_jumpBack();
               
               
            }

            else if (randomEvent >= 125 && randomEvent <= 225)
            {
                a_attack();
               

            }
            

        }


    }




    //random block which disrupt player
    public void a_randomBlock()
    
    {
        // Uses the same roll and cooldown as a_randomAction with a different split: 0 to 124
        // blocks, 125 to 200 jumps back (76 values), and 201 to 249 jumps up (49 values).
        var randomEvent = Random.Range(0, 250);


        
        
        actionDelay = true;

        if (randomActionCoolDown <= 0)
        {

            Debug.Log(randomEvent);
            randomActionCoolDown = randomAction;

            if (randomEvent < 125)
            {
                a_block();
               

            }

            else if (randomEvent >= 125 && randomEvent <= 200)
            {
                a_jumpBack();
               
               
            }

            else if (randomEvent > 200)
            {
                a_jump();
                

            }
            

        }


    }




    //poising player
    public void poison()
    {
        Debug.Log("Performing Poison Attack");
    }




    //Move towards player 
    public void a_moveToPlayer()
    {
        Debug.Log("moving");
        myAnimator.SetFloat("speed", 1f);
        transform.position = Vector2.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
        // Faces the player: a half turn about y when the player is at or left of the enemy, and no
        // turn otherwise.
        if (target.transform.position.x <= transform.position.x)
        {
            transform.rotation = new Quaternion(0, 180, 0, 0);


        }
        else if (target.transform.position.x >= transform.position.x)
        {
            transform.rotation = new Quaternion(0, 0, 0, 1);
        }
    }



    public void a_moveFromPlayer()
    {
        Debug.Log("movingAWAY");
        myAnimator.SetFloat("speed", 1f);
        // The negative step makes MoveTowards move directly away. Facing uses the same test as
        // a_moveToPlayer, so the enemy keeps facing the player while backing off.
        transform.position = Vector2.MoveTowards(transform.position, target.position, -speed * Time.deltaTime);
        if (target.transform.position.x <= transform.position.x)
        {
            transform.rotation = new Quaternion(0, 180, 0, 0);
        }
        else if (target.transform.position.x >= transform.position.x)
        {
            transform.rotation = new Quaternion(0, 0, 0, 1);
        }
    }





    //What the AI does in the decisiontree.
    public void BuildDecisionTree()
    {
        // Outside the attack band, the enemy moves toward the player, or away when closer than 1
        // unit. Inside the band, or when aggressive, three quarters of searches reach a health
        // check and the rest run a_randomAction. When aggressive, low player health means attack;
        // otherwise a Space press within 6 units gives a_randomBlock and no press means attack.
        // When not aggressive and its own health is low, it attacks if the player's health is low
        // and retreats if not. With its own health fine, a Space press gives a_randomAction,
        // otherwise it attacks.
        DecisionTree random = new DecisionTree();
        random.setAction(a_randomAction);

        DecisionTree RandomBlock = new DecisionTree();
        RandomBlock.setAction(a_randomBlock);

        DecisionTree jumpalittle = new DecisionTree();
        jumpalittle.setAction(a_jumpBack);

        DecisionTree block = new DecisionTree();
        block.setAction(a_block);

        DecisionTree moveTowards = new DecisionTree();
        moveTowards.setAction(a_moveToPlayer);

        DecisionTree attack = new DecisionTree();
        attack.setAction(a_attack);

        DecisionTree movefrom = new DecisionTree();
        movefrom.setAction(a_moveFromPlayer);



        //II
        DecisionTree pAttack_random = new DecisionTree();
        pAttack_random.setDecision(d_isPlayerAttacking);
        pAttack_random.setLeft(RandomBlock);
        pAttack_random.setRight(attack);

        //II
        DecisionTree pAttack_Attack = new DecisionTree();
        pAttack_Attack.setDecision(d_isPlayerAttacking);
        pAttack_Attack.setLeft(random);
        pAttack_Attack.setRight(attack);


        //I(L)
        DecisionTree pHpLow_attack_pAttack = new DecisionTree();
        pHpLow_attack_pAttack.setDecision(d_isPlayerHpLow);
        pHpLow_attack_pAttack.setLeft(attack);
        pHpLow_attack_pAttack.setRight(pAttack_random);

        //I(L)
        DecisionTree Low_pHpLow_Attack_movefrom = new DecisionTree();
        Low_pHpLow_Attack_movefrom.setDecision(d_isPlayerHpLow);
        Low_pHpLow_Attack_movefrom.setLeft(attack);
        Low_pHpLow_Attack_movefrom.setRight(movefrom);


        //I(R)
        DecisionTree Hp_isLow = new DecisionTree();
        Hp_isLow.setDecision(d_isHpLow);
        Hp_isLow.setLeft(Low_pHpLow_Attack_movefrom);
        Hp_isLow.setRight(pAttack_Attack);

        //II
        DecisionTree pHpLow_OR_random = new DecisionTree();
        pHpLow_OR_random.setDecision(d_randomDecision75);
        pHpLow_OR_random.setLeft(pHpLow_attack_pAttack);
        pHpLow_OR_random.setRight(random);

        //II
        DecisionTree Hp_isLow_OR_random = new DecisionTree();
        Hp_isLow_OR_random.setDecision(d_randomDecision75);
        Hp_isLow_OR_random.setLeft(Hp_isLow);
        Hp_isLow_OR_random.setRight(random);


        //L
        DecisionTree isAggressive_pHpLow_OR_HpLow = new DecisionTree();
        isAggressive_pHpLow_OR_HpLow.setDecision(d_isPlayerAggresive);
        isAggressive_pHpLow_OR_HpLow.setLeft(pHpLow_OR_random);
        isAggressive_pHpLow_OR_HpLow.setRight(Hp_isLow_OR_random);

        //R
        DecisionTree isItToClose_MovetoTowards = new DecisionTree();
        isItToClose_MovetoTowards.setDecision(d_isPlayerTooClose);
        isItToClose_MovetoTowards.setLeft(moveTowards);
        isItToClose_MovetoTowards.setRight(movefrom);



        //Root
        root.setDecision(d_inAttackRange);
        root.setLeft(isAggressive_pHpLow_OR_HpLow);
        root.setRight(isItToClose_MovetoTowards);

    }

}
