/*
 * Exercises the arena scripts with xUnit: each test builds a few objects with Program.Make,
 * broadcasts Start with Program.Send, then steps frames through Engine and checks velocities,
 * animator flags, health values and health-bar scales. Where a test needs a contact at a chosen
 * moment, it sends the contact message directly with SendMessage instead of moving objects into
 * range. The helpers Enemy, Health and Bar build the objects that several tests share.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ArenaTests
{
    /// <summary>
    /// xUnit makes a new instance for every test, so Engine.Clear runs before each one.
    /// </summary>
    public ArenaTests()
    {
        Engine.Clear();
    }

    /// <summary>
    /// All components are added before the test sends Start, so EnemyAI's Start runs with them
    /// present.
    /// </summary>
    static EnemyAI Enemy(float x)
    {
        Engine.Player();
        GameObject enemy = Program.Make("Enemy", x, 0);
        enemy.AddComponent<Rigidbody2D>();
        enemy.AddComponent<Animator>();
        enemy.AddComponent<Collider2D>();
        return enemy.AddComponent<EnemyAI>();
    }

    [Fact]
    public void EnemyAIKeepsTheDelayThatAnActionAskedFor()
    {
        EnemyAI enemy = Enemy(1.2f);
        Program.Send("Start");

        Engine.Frame();

        Assert.True(enemy.actionDelay);
    }

    [Fact]
    public void ArenaCombatControlJumpsAfterTheGroundAttacksOnceASecondAndBlocksWhileTheMeterLasts()
    {
        GameObject player = Engine.Player();
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        Animator animator = player.GetComponent<Animator>();
        Program.Set(player.AddComponent<ArenaCombatControl>(), "speed", 5f);
        GameObject ground = Engine.Ground();
        Program.Send("Start");

        // Holding W before any ground contact must leave the vertical speed at 0.
        Engine.Frame(KeyCode.W);
        Assert.Equal(0, body.velocity.y);
        player.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = ground });
        // An empty frame releases W, so the next W is a new press.
        Engine.Frame();
        Engine.Frame(KeyCode.W);
        Assert.Equal(6, body.velocity.y, 3);

        Engine.Frame(KeyCode.Space);
        Assert.True(animator.GetBool("attack"));
        Engine.Frame();
        // A second Space two frames after the first must not attack again.
        Engine.Frame(KeyCode.Space);
        Assert.False(animator.GetBool("attack"));

        Engine.Frame(KeyCode.E, KeyCode.D);
        Assert.Equal(Vector2.zero, body.velocity);
        Assert.True(animator.GetBool("block"));
        // Blocking holds for 29 frames of E, is off by frame 32, stays off for the next 25, and
        // returns within 10 more.
        Hold(28, KeyCode.E);
        Assert.True(animator.GetBool("block"));
        Hold(3, KeyCode.E);
        Assert.False(animator.GetBool("block"));
        Hold(25, KeyCode.E);
        Assert.False(animator.GetBool("block"));
        Hold(10, KeyCode.E);
        Assert.True(animator.GetBool("block"));

        Engine.Frame(KeyCode.D);
        // By the second D frame the horizontal speed equals the 5 set through Program.Set.
        Engine.Frame(KeyCode.D);
        Assert.Equal(5, body.velocity.x);
    }

    static void Hold(int frames, KeyCode key)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame(key);
        }
    }

    /// <summary>
    /// Each object gets its own bar, text and one weapon rolling 2 to 3 damage; the tag picks the
    /// role under test.
    /// </summary>
    static Collisions Health(string name, string tag)
    {
        GameObject o = Program.Make(name);
        o.tag = tag;
        Collisions health = o.AddComponent<Collisions>();
        health.healthBar = o.AddComponent<Image>();
        health.healthBarText = o.AddComponent<Text>();
        health.weapons = new[] { ScriptableObject.CreateInstance<WeaponStats>() };
        health.weapons[0].damageMin = 2;
        health.weapons[0].damageMax = 3;
        return health;
    }

    [Fact]
    public void CollisionsTakesTheWeaponsDamageAndEndsThePlayerOrItself()
    {
        Collisions dummy = Health("Dummy", "Untagged");
        Collisions weapon = Health("Sword", "Weapon");
        Collisions player = Health("Player", "Player");
        Collider2D hit = Program.Make("Hit").AddComponent<Collider2D>();
        Program.Send("Start");
        Assert.Equal("10/10", dummy.healthBarText.text);

        Program.Send("OnTriggerEnter2D", hit);
        Engine.Frame();

        // Ten minus a roll of 2 to 3 leaves 7 to 8, shown on the bar as a fraction of 10 and in
        // the text as a whole number.
        Assert.InRange(dummy.playerCurrentHealth, 7, 8);
        Assert.Equal(dummy.playerCurrentHealth / 10, dummy.healthBar.fillAmount);
        Assert.Equal((int)dummy.playerCurrentHealth + "/10", dummy.healthBarText.text);
        Assert.Equal(10, weapon.playerCurrentHealth);
        Assert.Null(SceneManager.loadedScene);

        dummy.playerCurrentHealth = 0;
        player.playerCurrentHealth = 0;
        Engine.Frame();

        // With the player at zero the arena is reloaded, while the dummy loses only its Collisions
        // component and its object stays findable.
        Assert.Equal("mainScene1", SceneManager.loadedScene);
        Assert.Null(dummy.gameObject.GetComponent<Collisions>());
        Assert.Same(dummy.gameObject, GameObject.Find("Dummy"));
    }

    static SpriteRenderer Bar(string name)
    {
        GameObject bar = Program.Make(name);
        // This matches the 0.3 scale the arena's bars get in Program.Build.
        bar.transform.localScale = new Vector3(0.3f, 0.3f, 1);
        return bar.AddComponent<SpriteRenderer>();
    }

    [Fact]
    public void EnemyAIWalksToAndFromThePlayerFacingItAndDiesAtNoHealth()
    {
        EnemyAI enemy = Enemy(3);
        SpriteRenderer bar = Bar("healthbarFulle");
        Program.Send("Start");

        Engine.Frame();
        // One frame moves the enemy 0.1 toward the player, from 3 to 2.9.
        Assert.Equal(2.9f, enemy.transform.position.x, 4);
        enemy.transform.position = new Vector3(-0.5f, 0, 0);
        Engine.Frame();
        Assert.Equal(new Quaternion(0, 0, 0, 1), enemy.transform.rotation);
        enemy.transform.position = new Vector3(0.5f, 0, 0);
        Engine.Frame();
        // From 0.5 the enemy is expected to step 0.1 away, to 0.6.
        Assert.Equal(0.6f, enemy.transform.position.x, 4);
        enemy.transform.position = new Vector3(-3, 0, 0);
        Engine.Frame();
        Assert.Equal(new Quaternion(0, 0, 0, 1), enemy.transform.rotation);

        float health = enemy.enemyHealth;
        enemy.gameObject.SendMessage("ApplyDamageE", 1);
        enemy.gameObject.SendMessage("ChangeHealthBare", 1);
        Assert.Equal(health - 1, enemy.enemyHealth);
        // The bar loses 0.3 times the share of health lost; with an original of 10, one point
        // takes it to 0.27.
        Assert.Equal(0.3f - 0.3f / enemy.original, bar.transform.localScale.x, 5);
        Assert.True(bar.enabled);

        enemy.gameObject.SendMessage("ApplyDamageE", (int)enemy.enemyHealth);
        enemy.gameObject.SendMessage("ChangeHealthBare", 1);
        // The stub's implicit bool is false for a destroyed object.
        Assert.False(enemy.gameObject);
        Assert.Null(GameObject.Find("Enemy"));
        Assert.False(bar.enabled);
    }

    [Fact]
    public void ContactsHurtTheEnemyAndThePlayerUntilThePlayersHealthIsLow()
    {
        EnemyAI enemy = Enemy(4);
        enemy.gameObject.AddComponent<EnemyHealth>();
        GameObject player = GameObject.Find("Player");
        player.AddComponent<PlayerHealth>();
        player.AddComponent<PlayerStats>();
        Program.Make("weapon").AddComponent<Collider2D>().isTrigger = true;
        SpriteRenderer enemyBar = Bar("healthbarFulle");
        SpriteRenderer playerBar = Bar("healthbarFullp");
        Program.Send("Start");
        float enemyHealth = enemy.enemyHealth;
        // PlayerStats' health is static, so the start value is read here rather than assumed to be
        // 10.
        int playerHealth = PlayerStats.getHealth();

        player.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = enemy.gameObject });
        Assert.Equal(enemyHealth - 1, enemy.enemyHealth);
        Assert.True(enemyBar.transform.localScale.x < 0.3f);

        enemy.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = player });
        Assert.Equal(playerHealth - 1, PlayerStats.getHealth());
        Assert.Equal(0.3f - 0.3f / playerHealth, playerBar.transform.localScale.x, 5);
        // Starting from 10, the low flag must stay false at 10 through 5; the hit at 5 leaves 4,
        // where it must be true.
        while (PlayerStats.getHealth() >= playerHealth / 2f)
        {
            Assert.False(enemy.d_isPlayerHpLow());
            enemy.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = player });
        }
        Assert.True(enemy.d_isPlayerHpLow());
    }
}
