using UnityEngine;





//deals with collisions and some attacks towards enemy
public class PlayerHealth : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {


        GameObject weaponObject = GameObject.Find("weapon");
        Physics2D.IgnoreCollision(weaponObject.GetComponent<Collider2D>(), GetComponent<Collider2D>());

    }

    void OnCollisionEnter2D(Collision2D other)
    {


        if (other.gameObject.name == "Enemy")
        {
            Debug.Log("Enemy hit");

            other.gameObject.SendMessage("ApplyDamageE", 1, SendMessageOptions.DontRequireReceiver);
            other.gameObject.SendMessage("ChangeHealthBare", 1, SendMessageOptions.DontRequireReceiver);


        }

    }




}
