using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
       
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Button handler; opens the character creator.
    /// </summary>
    public void OnClickPlay()
    {
        SceneManager.LoadScene("CharacterCreator");
    }

    public void OnClickDone()
    {
        // Leaving the creator needs all points spent and a player name set.
        if(ChooseCharStats.unallocated == 0 && ChooseCharStats.playerName != null)
        {
            SceneManager.LoadScene("Town01");

        }
    }


}
