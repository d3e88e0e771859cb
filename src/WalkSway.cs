using UnityEngine;

//Attach to the WeaponManager object
[System.Serializable]
public class WalkSway : MonoBehaviour {
 public float bobbingSpeed=10;
 public float bobbingAmount=0.05f;
 private float timer;
 private Vector3 rest;
 // Use this for initialization
 public virtual void  Start ()
 {
 rest = transform.localPosition;
 }

 // Update is called once per frame
 public virtual void  Update ()
 {
 float walk = Mathf.Abs(Input.GetAxis("Horizontal")) + Mathf.Abs(Input.GetAxis("Vertical"));
 // While walking the height bobs by bobbingAmount; when still it settles back to rest.
 if(walk > 0)
 {
 timer += bobbingSpeed * Time.deltaTime;
 transform.localPosition = rest + Vector3.up * (Mathf.Sin(timer) * bobbingAmount * Mathf.Clamp01(walk));
 }
 else
 {
 timer = 0;
 transform.localPosition = Vector3.Lerp(transform.localPosition, rest, Time.deltaTime * bobbingSpeed);
 }
 }
}
