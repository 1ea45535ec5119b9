/*
 * Drives the town's behaviours frame by frame through Engine: walking and attacking, doors and
 * spawn points, the in-between jump, the following camera and the weapon sprite. Each test builds
 * only the objects it needs, sends Start once, then calls Engine.Frame with that frame's held
 * keys, each frame standing for the 0.1 seconds set by Engine.Clear.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TownTests
{
    public TownTests()
    {
        Engine.Clear();
    }

    [Fact]
    public void PlayerMovementWalksFlipsAttacksOnceASecondAndHoldsStillWhileEIsHeld()
    {
        GameObject player = Engine.Player();
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        Animator animator = player.GetComponent<Animator>();
        Program.Set(player.AddComponent<PlayerMovement>(), "speed", 5f);
        Program.Send("Start");

        // D and W each apply the speed of 5 on their own axis, giving (5, 5).
        Engine.Frame(KeyCode.D, KeyCode.W);
        Assert.Equal(new Vector2(5, 5), body.velocity);
        Engine.Frame(KeyCode.A);
        Assert.Equal(-1, player.transform.localScale.x);
        Engine.Frame(KeyCode.Space);
        Assert.True(animator.GetBool("attack"));
        Engine.Frame();
        // Only 0.2 seconds have passed since the first attack, inside the one-second wait, so this
        // press doesn't attack.
        Engine.Frame(KeyCode.Space);
        Assert.False(animator.GetBool("attack"));

        // While E is held the body stays still even with D pressed, on this frame and the next.
        Engine.Frame(KeyCode.E, KeyCode.D);
        Assert.Equal(Vector2.zero, body.velocity);
        Engine.Frame(KeyCode.E, KeyCode.D);
        Assert.Equal(Vector2.zero, body.velocity);
        // The first frame after E is released isn't checked; by the second, D gives the full speed
        // again.
        Engine.Frame(KeyCode.D);
        Engine.Frame(KeyCode.D);
        Assert.Equal(new Vector2(5, 0), body.velocity);
    }

    [Fact]
    public void EnterDoorOffersItsSceneOnFAndPutsThePlayerAtTheChosenSpawnPoint()
    {
        GameObject player = Engine.Player();
        Collider2D playerCollider = player.GetComponent<Collider2D>();
        Text doorText = Program.Make("Door Text").AddComponent<Text>();
        // Spawn points sit at x 10, 20, 30 and 40; the static spawnPointIndex picks which one the
        // player lands on.
        Transform[] spawnPoints = { Program.Make("Church", 10).transform, Program.Make("Blacksmith", 20).transform, Program.Make("Arena", 30).transform, Program.Make("Main", 40).transform };
        GameObject church = Program.Make("Church Door");
        GameObject main = Program.Make("Main Door");
        foreach (GameObject door in new[] { church, main })
        {
            door.tag = door == church ? "Church" : "MainSpawn";
            EnterDoor enterDoor = door.AddComponent<EnterDoor>();
            enterDoor.sceneName = door.tag;
            enterDoor.player = player;
            enterDoor.spawnPoint = spawnPoints;
            enterDoor.doorText = doorText;
        }

        church.SendMessage("OnTriggerEnter2D", playerCollider);
        Assert.Equal("Press [F] to Enter", doorText.text);
        // Entering the church door picks index 0, the church point at x 10, which OnLevelWasLoaded
        // later moves the player to.
        Assert.Equal(0, EnterDoor.spawnPointIndex);
        // A frame with no physics step still takes the press.
        Engine.Frame(KeyCode.F);
        Assert.Equal("Church", SceneManager.loadedScene);
        church.SendMessage("OnTriggerExit2D", playerCollider);
        Assert.Equal("", doorText.text);
        church.SendMessage("OnLevelWasLoaded");
        Assert.Equal(10, player.transform.position.x);

        SceneManager.loadedScene = null;
        // Releases the F held in the last frame so the next F frame is a new press.
        Input.SetKeys();
        // The MainSpawn door shows no prompt and loads no scene, even with the player staying
        // inside and F pressed.
        main.SendMessage("OnTriggerEnter2D", playerCollider);
        main.SendMessage("OnTriggerStay2D", playerCollider);
        Engine.Frame(KeyCode.F);
        Assert.Equal("", doorText.text);
        Assert.Null(SceneManager.loadedScene);
    }

    [Fact]
    public void InBetweenJumpsOnceUntilTheGroundIsTouchedAgain()
    {
        GameObject player = Engine.Player();
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        Program.Set(player.AddComponent<InBetween>(), "speed", 5f);
        GameObject ground = Engine.Ground();
        Program.Send("Start");

        Engine.Frame(KeyCode.Space);
        // A jump sets an upward velocity of 12, checked to three decimals.
        Assert.Equal(12, body.velocity.y, 3);
        Engine.Frame();
        Engine.Frame(KeyCode.Space);
        Assert.Equal(12, body.velocity.y, 3);
        // Touching the object tagged ground allows another jump; nothing pulls the body down, so
        // the new 12 adds to the old 12, giving 24.
        player.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = ground });
        Engine.Frame();
        Engine.Frame(KeyCode.Space);
        Assert.Equal(24, body.velocity.y, 3);
    }

    [Fact]
    public void CameraMovementSizesToTheScreenAndMovesATenthOfTheWayToItsTarget()
    {
        GameObject target = Program.Make("Player", 10, 0);
        GameObject camera = Program.Make("Main Camera");
        Camera view = camera.AddComponent<Camera>();
        camera.AddComponent<CameraMovement>().follow = target.transform;
        Program.Send("Start");

        Engine.Frame();

        Assert.Equal(5.4f, view.orthographicSize, 4);
        // One frame with the target at x 10 moves the camera's x from 0 to 1, a tenth of the way,
        // with z held at -1.
        Assert.Equal(1, camera.transform.position.x, 4);
        Assert.Equal(0.008f, camera.transform.position.y, 4);
        Assert.Equal(-1, camera.transform.position.z, 4);
    }

    [Fact]
    public void CurrentWeaponShowsTheImageAndKeepsTheOldSpriteForAWeaponWithout()
    {
        GameObject player = Engine.Player();
        SpriteRenderer spriteRenderer = player.AddComponent<SpriteRenderer>();
        CurrentWeapon current = player.AddComponent<CurrentWeapon>();
        WeaponStats sword = ScriptableObject.CreateInstance<WeaponStats>();
        sword.image = new Sprite();
        current.currentWeapon = sword;
        Program.Send("Start");
        Assert.Same(sword.image, spriteRenderer.sprite);

        // A weapon with no image must not blank the sprite; a frame later the sword's sprite is
        // still shown.
        current.currentWeapon = ScriptableObject.CreateInstance<WeaponStats>();
        Engine.Frame();

        Assert.Same(sword.image, spriteRenderer.sprite);
    }
}
