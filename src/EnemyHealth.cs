using UnityEngine;




//deals with collisions and some attacks towards player
public class EnemyHealth : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

        // Ignores collisions between this body and the object named "weapon", so only other
        // contacts count as hits.
        GameObject weaponObject = GameObject.Find("weapon");
        Physics2D.IgnoreCollision(weaponObject.GetComponent<Collider2D>(), GetComponent<Collider2D>());


    }

    
    
    
    void OnCollisionEnter2D(Collision2D other)
    {


        if (other.gameObject.name == "Player")
        {
            Debug.Log("Player hit");

            // DontRequireReceiver lets the hit go through even if the player has no method with
            // that name.
            other.gameObject.SendMessage("ApplyDamageP", 1, SendMessageOptions.DontRequireReceiver);
            other.gameObject.SendMessage("ChangeHealthBarp", 1, SendMessageOptions.DontRequireReceiver);


        }

    }




}
