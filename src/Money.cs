using UnityEngine.UI;
using UnityEngine;

public class Money : MonoBehaviour
{
    public Text coinAmount;

    /// <summary>
    /// Static, so the balance carries over between scenes and across every Money instance; each run
    /// starts at 50.
    /// </summary>
    private static int coins = 50;

    // Start is called before the first frame update
    void Start()
    {
        coinAmount.text = coins.ToString();
    }

    //Increases the users money based on the amount sent to it
    public void increaseCoins(int amount)
    {
        // No upper bound is checked on the amount added.
        coins += amount;

        coinAmount.text = coins.ToString();

    }

    //Decreases the users money based on the amount sent to it
    public void decreaseCoins(int amount)
    {

        coins -= amount;
        // Spending more than the balance leaves 0 rather than a negative amount.
        if(coins <= 0)
        {
            coins = 0;
        }

        coinAmount.text = coins.ToString();

    }

    //returns the players money
    public int getMoney()
    {
        return coins;
    }

}
