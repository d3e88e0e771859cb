/*
 * Casts a 1000-unit ray forward from this object every frame and uses it as an automatic trigger
 * for the weapon manager. A hit on a Weapon-tagged object switches to the weapon named after that
 * object. A hit on an Enemy holds the fire flag and pulses the fire-down flag on a cooldown. Any
 * other hit, or no hit, clears both flags.
 */
using System;
using UnityEngine;

[Serializable]
public class AutoScript : MonoBehaviour
{
    public WeaponManager weapon_;
    public float single_fire;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // single_fire is a cooldown in seconds that counts down each frame. It may dip slightly
        // below zero, which still counts as ready.
        if (!(single_fire <= 0))
            single_fire -= Time.deltaTime;

        var hit = new RaycastHit();
        Debug.DrawRay(transform.position, transform.forward * 1000f, Color.green);
        
        if (Physics.Raycast(transform.position, transform.forward, out hit, 1000f))
        {
            if (hit.collider.gameObject.tag.Equals("Weapon"))
                weapon_.SwitchWeapon(hit.collider.gameObject.name);

            if (hit.collider.gameObject.tag.Equals("Enemy"))
            {
                // Fire_Btn_down is true only on the frame the cooldown is spent, and the timer
                // then resets to 0.4 s. Fire_Btn stays held throughout.
                if (!(single_fire > 0))
                {
                    weapon_.SelectedWeapon.Fire_Btn_down = true;
                    single_fire = 0.4f;
                }
                else
                    weapon_.SelectedWeapon.Fire_Btn_down = false;
                weapon_.SelectedWeapon.Fire_Btn = true;
            }
            else if (weapon_.SelectedWeapon != null)
            {
                weapon_.SelectedWeapon.Fire_Btn_down = false;
                weapon_.SelectedWeapon.Fire_Btn = false;
            }
        }
        else if (weapon_.SelectedWeapon != null)
        {
            weapon_.SelectedWeapon.Fire_Btn_down = false;
            weapon_.SelectedWeapon.Fire_Btn = false;
        }
    }

    public virtual void Main()
    {
    }
}
