/*
 * Door trigger that loads sceneName when the player presses F inside it, and decides where the
 * player appears next. spawnPointIndex is static, so all doors and scene loads share it. The tag
 * of the door last entered sets it, and after a scene loads each EnterDoor moves its player to
 * spawnPoint at that index. For example, a "Blacksmith" door sets 1, so the player starts at
 * spawnPoint[1].
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class EnterDoor : MonoBehaviour
{
    public string sceneName;
    public GameObject player;
    public Transform[] spawnPoint;
    public static int spawnPointIndex = 3;
    public Text doorText;
    private bool playerAtDoor;

    private void OnLevelWasLoaded()
    {
        player.transform.position = spawnPoint[spawnPointIndex].position;
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {



        // The index follows this door's own tag and is set for any collider that enters, before
        // the Player check; a door with another tag leaves the last value.
        if (CompareTag("Church"))
        {
            spawnPointIndex = 0;
            Debug.Log("The index is:" + spawnPointIndex);
        }
        else if (CompareTag("Blacksmith"))
        {
            spawnPointIndex = 1;
            Debug.Log("The index is:" + spawnPointIndex);
        }




        else if (CompareTag("Arena"))
        {
            spawnPointIndex = 2;
            Debug.Log("The index is:" + spawnPointIndex);
        }

        else if (CompareTag("MainSpawn"))
        {
            spawnPointIndex = 3;
            Debug.Log("The index is:" + spawnPointIndex);
        }



        // Index 3 is the main spawn, so a door tagged that way shows no prompt and cannot be
        // entered.
        if (collider.CompareTag("Player") && spawnPointIndex != 3)
        {
            doorText.text = "Press [F] to Enter";

            // GetKeyDown only holds in one frame and the trigger handlers run on physics steps, which
            // can miss that frame, so F is checked in Update while the player is at the door.
            playerAtDoor = true;
        }

    }

    private void Update()
    {
        if (playerAtDoor && Input.GetKeyDown("f"))
        {
            SceneManager.LoadScene(sceneName);
        }
    }






    private void OnTriggerStay2D(Collider2D collider)
    {

        if (collider.tag == "Player" && spawnPointIndex != 3)
        {

            playerAtDoor = true;


        }


    }

    private void OnTriggerExit2D(Collider2D collider)
    {

        if (collider.tag == "Player")
        {
            doorText.text = string.Empty;
            playerAtDoor = false;


        }

    }





}
