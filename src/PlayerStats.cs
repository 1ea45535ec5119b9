using UnityEngine;

/// <summary>
/// The player's health; enemies hurt it with ApplyDamageP and ChangeHealthBarp.
/// </summary>
public class PlayerStats : MonoBehaviour
{
    /// <summary>
    /// Static, so the health carries over between scenes; each run starts at 10.
    /// </summary>
    private static int health = 10;

    // Health when the scene started, for the bar scale.
    private int original;

    // Start is called before the first frame update
    void Start()
    {
        original = health;
    }

    //returns the players health
    public static int getHealth()
    {
        return health;
    }

    //Increases the players health based on the amount sent to it
    public static void increaseHealth(int amount)
    {
        health += amount;
    }

    public void ApplyDamageP(int damage)
    {
        health -= damage;
    }

    public void ChangeHealthBarp(int damage)
    {
        GameObject box = GameObject.Find("healthbarFullp");

        // The bar shrinks by 0.3 times the share of health lost, as the enemy's bar does.
        float scaleX = box.transform.localScale.x - ((float)damage / original * 0.3f);

        box.transform.localScale = new Vector3(scaleX, 0.3f, 1f);

        if (health <= 0)
        {
            box.GetComponent<SpriteRenderer>().enabled = false;
        }
    }
}
