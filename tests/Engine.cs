using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The game keeps its state in statics (coins, spawn point, stats), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the engine's part in the tests: an empty scene, objects, messages and frames.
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

    public static GameObject Make(string name, float x = 0, float y = 0)
    {
        GameObject o = new GameObject(name);
        o.transform.position = new Vector3(x, y, 0);
        return o;
    }

    public static GameObject Player()
    {
        GameObject player = Make("Player");
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<Collider2D>();
        return player;
    }

    public static GameObject Ground()
    {
        GameObject ground = Make("Ground");
        ground.tag = "ground";
        return ground;
    }

    public static void Send(string message, object value = null)
    {
        foreach (GameObject o in Object.FindObjectsOfType<GameObject>())
        {
            o.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
        }
    }

    // One frame with these keys held.
    public static void Frame(params KeyCode[] keys)
    {
        Input.SetKeys(keys);
        Send("Update");
    }

    // A private [SerializeField] value, as the scene sets it.
    public static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
