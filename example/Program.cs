// The start: plays the Unity engine's part for the scripts in src/, and no more. It builds in code the
// objects each scene would hold, sends Start, then runs one frame of 0.1 s per line of standard input
// (keys held, clicks such as Play, fields such as Name=Ann), moves the bodies, reports contacts and
// prints what a player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Holds the host's state between frames: the name of the scene built last, the collider pairs in
/// contact, and the bodies resting on the ground. Load clears both sets so that no contact carries
/// over into a new scene.
/// </summary>
public static class Program
{
    /// <summary>
    /// Only Show reads this, to print it after the frame number.
    /// </summary>
    static string scene;
    /// <summary>
    /// Each pair is stored once as (earlier, later) in the order FindObjectsOfType returns them. An
    /// Enter message goes out only when a pair is added here, and an Exit only when one is removed.
    /// </summary>
    static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
    /// <summary>
    /// A body stays in this set from its landing until it leaves y = 0. While it is here, Move
    /// sends it no further ground collision.
    /// </summary>
    static readonly HashSet<Rigidbody2D> grounded = new HashSet<Rigidbody2D>();

    /// <summary>
    /// Each input line is one frame, handled in a fixed order: keys first so that Update sees them,
    /// then clicks and field entries, then Update, then movement and contacts on the new positions,
    /// then any scene change, and last the printout. The loop ends at the end of standard input.
    /// </summary>
    public static void Main()
    {
        // With 0.1 s per frame, a speed of 5 covers 0.5 units per frame, and gravity adds 0.981 to
        // a falling body's downward speed each frame.
        Time.deltaTime = 0.1f;
        Load("MainMenu");
        string line;
        for (int frame = 1; (line = Console.ReadLine()) != null; frame++)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Words naming a KeyCode, in any case, become the keys held this frame. A line without
            // them releases every key, which is what lets GetKeyDown fire again on the next press.
            Input.SetKeys(words.Select(Key).Where(key => key != null).Select(key => key.Value).ToArray());
            foreach (string word in words.Where(word => Key(word) == null))
            {
                // Play is a click on the Play button; Name=Ann types Ann into the name field.
                string[] parts = word.Split('=', 2);
                // Only the first letter is upper-cased and the rest lowered, so "NAME=Ann" and
                // "name=Ann" both reach OnEnterName, while the value keeps its case. Splitting
                // with a count of 2 leaves any later '=' inside the value.
                string control = char.ToUpper(parts[0][0]) + parts[0].Substring(1).ToLower();
                // With no '=' the message is OnClick plus the control and carries null. "Name="
                // sends an empty string, which ChooseCharStats reads as clearing the name.
                Send(parts.Length == 1 ? "OnClick" + control : "OnEnter" + control, parts.Length == 1 ? null : parts[1]);
            }
            Send("Update");
            Move();
            Touch();
            // A script that called SceneManager.LoadScene during this frame left the name here.
            // The old scene finishes its contacts first, and Show then prints the new scene's
            // starting state.
            if (SceneManager.loadedScene != null)
            {
                Load(SceneManager.loadedScene);
            }
            Show(frame);
        }
    }

    /// <summary>
    /// Word "space" or "SPACE" both give KeyCode.Space. A null result marks a word that is not a
    /// key and is treated as a click or field entry.
    /// </summary>
    static KeyCode? Key(string word)
    {
        foreach (KeyCode key in Enum.GetValues<KeyCode>())
        {
            if (key.ToString().Equals(word, StringComparison.OrdinalIgnoreCase))
            {
                return key;
            }
        }
        return null;
    }

    /// <summary>
    /// Every live object gets the message, in creation order, and objects without such a method are
    /// passed over. The list is taken once, so objects created by a handler miss this round.
    /// </summary>
    public static void Send(string message, object value = null)
    {
        foreach (GameObject o in Object.FindObjectsOfType<GameObject>())
        {
            o.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
        }
    }

    // Gravity pulls bodies down to the ground at y = 0, where they stop and touch it.
    static void Move()
    {
        // Velocity changes before position, so a body at rest at y = 2 with gravityScale 1 gets
        // velocity -0.981 and moves to 1.9019 in its first frame.
        foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
        {
            body.velocity += new Vector2(0, -9.81f * body.gravityScale * Time.deltaTime);
            body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            // Top-down bodies and airborne ones leave the grounded set, so their next landing
            // counts as new.
            if (body.gravityScale == 0 || body.transform.position.y > 0)
            {
                grounded.Remove(body);
                continue;
            }
            // A body at or below y = 0 is snapped to it and stopped, so it never sinks under the
            // ground.
            body.transform.position = new Vector3(body.transform.position.x, 0, body.transform.position.z);
            body.velocity = Vector2.zero;
            // Add is true only on the landing frame, so OnCollisionEnter2D reaches the body's
            // components once per landing. The ground object is found by its "ground" tag and is
            // sent nothing itself.
            if (grounded.Add(body))
            {
                Collision2D ground = new Collision2D { gameObject = GameObject.FindGameObjectWithTag("ground") };
                body.gameObject.SendMessage("OnCollisionEnter2D", ground, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    // Two colliders touch while they are less than 1 unit apart on both axes.
    static void Touch()
    {
        Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
        foreach (Collider2D a in colliders)
        {
            // The inner loop starts just after a in the same array, so each unordered pair is
            // tested once and keeps one orientation in touching.
            foreach (Collider2D b in colliders.SkipWhile(c => c != a).Skip(1))
            {
                Vector3 apart = a.transform.position - b.transform.position;
                // The distance limit is strict: a body at (0, 0) and the ground at (0, -1) are
                // exactly 1 apart and do not touch, so ground contact comes only from Move. A pair
                // passed to Physics2D.IgnoreCollision counts as apart, so ignoring a pair already
                // in contact ends that contact.
                bool touches = Math.Abs(apart.x) < 1 && Math.Abs(apart.y) < 1 && !Physics2D.GetIgnoreCollision(a, b);
                bool trigger = a.isTrigger || b.isTrigger;
                // On a new contact, Enter goes out once. While a trigger contact lasts, Stay goes
                // out every frame, while a solid contact sends nothing. When a contact ends, the
                // pair leaves touching either way, but only triggers get Exit.
                if (touches && touching.Add((a, b)))
                {
                    Contact(a, b, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D");
                }
                else if (touches && trigger)
                {
                    Contact(a, b, "OnTriggerStay2D");
                }
                else if (!touches && touching.Remove((a, b)) && trigger)
                {
                    Contact(a, b, "OnTriggerExit2D");
                }
            }
        }
    }

    /// <summary>
    /// Each side is told about the other. Trigger messages carry the other Collider2D, and
    /// OnCollisionEnter2D carries a Collision2D naming the other object.
    /// </summary>
    static void Contact(Collider2D a, Collider2D b, string message)
    {
        // Touch sends no collision message but OnCollisionEnter2D, so every other message here is
        // a trigger message.
        bool trigger = message != "OnCollisionEnter2D";
        a.gameObject.SendMessage(message, trigger ? b : new Collision2D { gameObject = b.gameObject }, SendMessageOptions.DontRequireReceiver);
        b.gameObject.SendMessage(message, trigger ? a : new Collision2D { gameObject = a.gameObject }, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// The old objects are destroyed before building, so none of them gets Start. Static fields of
    /// scripts, such as PlayerStats' health, are not touched.
    /// </summary>
    static void Load(string name)
    {
        foreach (GameObject o in Object.FindObjectsOfType<GameObject>())
        {
            Object.Destroy(o);
        }
        touching.Clear();
        grounded.Clear();
        // This is cleared before Start runs, so a scene asked for by Start or OnLevelWasLoaded is
        // kept and loaded at the end of the next frame.
        SceneManager.loadedScene = null;
        scene = name;
        Build(name);
        Send("Start");
        // Start has reached every new object before this goes out.
        Send("OnLevelWasLoaded");
    }

    static void Show(int frame)
    {
        // A line reads, for example, "3 | Town01 | Player (0.50, 0.00) | ..." and is joined with "
        // | ". Invariant culture keeps the decimal point whatever the system locale.
        List<string> seen = new List<string> { frame.ToString(), scene };
        foreach (GameObject o in Object.FindObjectsOfType<GameObject>())
        {
            if (o.GetComponent<Rigidbody2D>() != null || o.GetComponent<Camera>() != null)
            {
                seen.Add(string.Format(CultureInfo.InvariantCulture, "{0} ({1:F2}, {2:F2})", o.name, o.transform.position.x, o.transform.position.y));
            }
            if (o.GetComponent<Text>() is Text text && text.text != "")
            {
                seen.Add("\"" + text.text + "\"");
            }
            // The name prefix covers both healthbarFulle and healthbarFullp. A bar hidden at zero
            // health drops out of the line; a full bar prints as "0.300".
            if (o.name.StartsWith("healthbarFull") && o.GetComponent<SpriteRenderer>().enabled)
            {
                seen.Add(string.Format(CultureInfo.InvariantCulture, "{0} {1:F3}", o.name, o.transform.localScale.x));
            }
        }
        Console.WriteLine(string.Join(" | ", seen));
    }

    // The scenes, as their objects and Inspector values would stand in the editor.
    static void Build(string name)
    {
        switch (name)
        {
            case "MainMenu":
                Make("Play").AddComponent<MainMenu>();
                break;
            case "CharacterCreator":
                GameObject creator = Make("Creator");
                creator.AddComponent<MainMenu>();
                creator.AddComponent<ChooseCharStats>();
                break;
            // The town is top-down with no ground. Its doors lead to Church at x = -4, Blacksmith
            // at x = 4 and the arena, mainScene1, at y = 3.
            case "Town01":
                GameObject player = Player(0);
                Set(player.AddComponent<PlayerMovement>(), "speed", 5f);
                player.AddComponent<SpriteRenderer>();
                // The weapon is made in code, so damageMin and damageMax stay 0.
                WeaponStats weapon = ScriptableObject.CreateInstance<WeaponStats>();
                weapon.image = new Sprite();
                player.AddComponent<CurrentWeapon>().currentWeapon = weapon;
                GameObject coins = Make("Coins");
                coins.AddComponent<Money>().coinAmount = coins.AddComponent<Text>();
                Doors(player, new Vector2(-2.5f, 0), new Vector2(2.5f, 0), new Vector2(0, 1.5f), Vector2.zero,
                    ("Church", "Church", new Vector2(-4, 0)), ("Blacksmith", "Blacksmith", new Vector2(4, 0)), ("Arena", "mainScene1", new Vector2(0, 3)));
                break;
            case "Church":
            case "Blacksmith":
                // Church and Blacksmith share one side-view layout, with a single door back to
                // Town01 tagged with the scene's own name and all spawn points at the origin.
                GameObject walker = Player(1);
                Set(walker.AddComponent<InBetween>(), "speed", 5f);
                Doors(walker, Vector2.zero, Vector2.zero, Vector2.zero, Vector2.zero, (name, "Town01", new Vector2(4, 0)));
                break;
            case "mainScene1":
                GameObject fighter = Player(1);
                Set(fighter.AddComponent<ArenaCombatControl>(), "speed", 5f);
                fighter.AddComponent<PlayerHealth>();
                fighter.AddComponent<PlayerStats>();
                // The weapon trigger starts 5 units above the player, out of Touch's range.
                Make("weapon", 0, 5).AddComponent<Collider2D>().isTrigger = true;
                GameObject enemy = Make("Enemy", 4, 0);
                // The enemy's body keeps the default gravityScale of 1, so on the first frame Move
                // grounds it at y = 0 and sends it the ground collision, as it does the player.
                enemy.AddComponent<Rigidbody2D>();
                enemy.AddComponent<Animator>();
                enemy.AddComponent<Collider2D>();
                enemy.AddComponent<EnemyAI>();
                enemy.AddComponent<EnemyHealth>();
                foreach (string bar in new[] { "healthbarFulle", "healthbarFullp" })
                {
                    GameObject healthbar = Make(bar, 0, 4);
                    healthbar.transform.localScale = new Vector3(0.3f, 0.3f, 1);
                    healthbar.AddComponent<SpriteRenderer>();
                }
                Doors(fighter, Vector2.zero, Vector2.zero, Vector2.zero, Vector2.zero, ("Arena", "Town01", new Vector2(-5, 0)));
                break;
        }
    }

    /// <summary>
    /// The object joins the live list when constructed, so searches and messages reach it at once.
    /// It is public so that the tests build objects the same way.
    /// </summary>
    public static GameObject Make(string name, float x = 0, float y = 0)
    {
        GameObject o = new GameObject(name);
        o.transform.position = new Vector3(x, y, 0);
        return o;
    }

    // The player's body and the camera following it; side-view scenes fall to a ground, the top-down
    // town has none.
    static GameObject Player(float gravityScale)
    {
        GameObject player = Make("Player");
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>().gravityScale = gravityScale;
        player.AddComponent<Animator>();
        player.AddComponent<Collider2D>();
        GameObject camera = Make("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraMovement>().follow = player.transform;
        if (gravityScale != 0)
        {
            // The ground has no collider; landings are found by Move through this tag.
            Make("Ground", 0, -1).tag = "ground";
        }
        return player;
    }

    // The door text, the spawn points (Church, Blacksmith, Arena, main) and the doors: tag, scene, place.
    static void Doors(GameObject player, Vector2 church, Vector2 blacksmith, Vector2 arena, Vector2 main, params (string tag, string scene, Vector2 at)[] doors)
    {
        Text doorText = Make("Door Text").AddComponent<Text>();
        // Four spawn points are always made, in the order church, blacksmith, arena, main, and
        // every door gets the same array.
        Transform[] spawnPoints = new[] { church, blacksmith, arena, main }.Select(at => Make("Spawn Point", at.x, at.y).transform).ToArray();
        foreach ((string tag, string sceneName, Vector2 at) in doors)
        {
            GameObject door = Make(tag + " Door", at.x, at.y);
            door.tag = tag;
            // The trigger collider makes Touch send the door OnTriggerEnter2D, Stay and Exit with
            // the player's collider.
            door.AddComponent<Collider2D>().isTrigger = true;
            EnterDoor enterDoor = door.AddComponent<EnterDoor>();
            enterDoor.sceneName = sceneName;
            enterDoor.player = player;
            enterDoor.spawnPoint = spawnPoints;
            enterDoor.doorText = doorText;
        }
    }

    // A private [SerializeField] value, as the scene sets it.
    public static void Set(object target, string field, object value)
    {
        // Only non-public instance fields are found; for a public or misspelled name GetField
        // returns null and SetValue is called on null.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
