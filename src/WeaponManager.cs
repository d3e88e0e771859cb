using UnityEngine;

//Attach to the WeaponManager object; holds the weapons in the shop's order
[System.Serializable]
public class WeaponManager : MonoBehaviour {
 public WeaponScript[] weapons;
 public WeaponScript SelectedWeapon;
 // Use this for initialization
 public virtual void  Start ()
 {
 // The first weapon is shown and selected, the others put away.
 for(int i=0;i<weapons.Length;i++)
 weapons[i].gameObject.SetActive(i==0);
 SelectedWeapon = weapons[0];
 SelectedWeapon.selectWeapon();
 }

 // AutoScript calls this every frame while the player looks at a pickup, so the selected
 // weapon's name, or a name no weapon has, changes nothing.
 public virtual void  SwitchWeapon (string name)
 {
 for(int i=0;i<weapons.Length;i++)
 if(weapons[i].weaponName == name && weapons[i] != SelectedWeapon)
 {
 SelectedWeapon.deselectWeapon();
 SelectedWeapon.gameObject.SetActive(false);
 SelectedWeapon = weapons[i];
 SelectedWeapon.gameObject.SetActive(true);
 SelectedWeapon.selectWeapon();
 return;
 }
 }
}
