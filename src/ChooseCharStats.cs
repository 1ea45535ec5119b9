using UnityEngine;

/// <summary>
/// Character creator: a name and five points to spend; MainMenu's Done button checks both.
/// </summary>
public class ChooseCharStats : MonoBehaviour
{
    public static int unallocated = 5;
    public static string playerName;

    //handler of the name field; an empty field leaves no name set
    public void OnEnterName(string name)
    {
        if (name == "")
        {
            playerName = null;
        }
        else
        {
            playerName = name;
        }
    }

    //spends one unallocated point on one point of health
    public void OnClickHealth()
    {
        if (unallocated > 0)
        {
            unallocated--;
            PlayerStats.increaseHealth(1);
        }
    }
}
