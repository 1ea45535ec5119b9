/*
 * Tracks a health value and shows it on a UI bar and a text label. Start takes the health at that
 * moment as the maximum. Every trigger entry subtracts a random amount from the selected weapon's
 * damage range. Update refreshes the bar and label and calls Death once health reaches zero.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Collisions : MonoBehaviour
{



    public float playerCurrentHealth = 10;
    public float playerMaxHealth;
    public WeaponStats[] weapons;
    public int currentWeapon;

    public Image healthBar;
    public Text healthBarText;

    // Start is called before the first frame update
    void Start()
    {

        playerMaxHealth = playerCurrentHealth;
        healthBarText.text = (int)playerCurrentHealth + "/" + playerMaxHealth;
    }

    // Update is called once per frame
    void Update()
    {

        if (playerCurrentHealth <= 0)
        {
            Death();

        }
        healthBar.fillAmount = playerCurrentHealth / playerMaxHealth;
        healthBarText.text = (int)playerCurrentHealth + "/" + playerMaxHealth;

    }

    void OnTriggerEnter2D(Collider2D col)
    {

        if (tag == "Weapon")
        {
            return;
        }


        playerCurrentHealth -= Random.Range(weapons[currentWeapon].damageMin, weapons[currentWeapon].damageMax);
    }

    void Death()
    {

        if (tag == "Player")
        {
            SceneManager.LoadScene("mainScene1");
        }
        else
        {

            // Removes only this component, which stops the repeated Death calls from Update; the
            // GameObject itself stays.
            Destroy(this);
        }

    }


}
