/*
 * Shows the assigned weapon's sprite and reapplies it every frame, so a change of currentWeapon
 * appears at once; a missing image is logged and the previous sprite is kept.
 */
using UnityEngine;

public class CurrentWeapon : MonoBehaviour
{


    public WeaponStats currentWeapon;
    private SpriteRenderer spriteRenderer;

    void Start()
    {

        spriteRenderer = GetComponent<SpriteRenderer>();
        updateWeapon();
    }

    // Update is called once per frame
    void Update()
    {

        updateWeapon();
    }

    private void updateWeapon()
    {

        if (currentWeapon.image == null)
        {
            Debug.Log("A weapon image was not set properly! (it's NULL)");
        }
        else
        {
            spriteRenderer.sprite = currentWeapon.image;
        }
    }
}
