using UnityEngine;

//Attach to each weapon; plays the weapon's animation for WeaponScript's messages
[System.Serializable]
public class WeaponAnimation : MonoBehaviour {
 public Animator anim;

 public virtual void  takeIn ()
 {
 anim.Play("takeIn");
 }

 public virtual void  takeOut ()
 {
 anim.Play("takeOut");
 }

 public virtual void  Fire ()
 {
 anim.Play("Fire");
 }

 public virtual void  Reloading (float time)
 {
 anim.Play("Reloading");
 }
}
