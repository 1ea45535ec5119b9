using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The game keeps its state in statics (coins, spawn point, stats), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the engine's part in the tests beside the start's own Program.Make, Send and Set: an empty
// scene, the player and the ground, and frames.
static class Engine
{
    public static void Clear()
    {
        foreach (GameObject o in Object.FindObjectsOfType<GameObject>())
        {
            Object.Destroy(o);
        }
        Input.SetKeys();
        Input.SetKeys();
        SceneManager.loadedScene = null;
        Time.deltaTime = 0.1f;
    }

    public static GameObject Player()
    {
        GameObject player = Program.Make("Player");
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<Collider2D>();
        return player;
    }

    public static GameObject Ground()
    {
        GameObject ground = Program.Make("Ground");
        ground.tag = "ground";
        return ground;
    }

    // One frame with these keys held.
    public static void Frame(params KeyCode[] keys)
    {
        Input.SetKeys(keys);
        Program.Send("Update");
    }
}
