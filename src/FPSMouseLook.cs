using UnityEngine;

//Attach to the player for yaw (MouseX) and to the LookObject for pitch (MouseY)
[System.Serializable]
public class FPSMouseLook : MonoBehaviour {
 public enum RotationAxes { MouseX, MouseY }
 public RotationAxes axes=RotationAxes.MouseX;
 public float sensitivity=5;

 // Update is called once per frame
 public virtual void  Update ()
 {
 // Adds to the current turn, so an axis of 0 leaves the gyro's turn alone.
 if(axes == RotationAxes.MouseX)
 transform.Rotate(new Vector3(0,Input.GetAxis("Mouse X")*sensitivity,0));
 else
 transform.Rotate(new Vector3(-Input.GetAxis("Mouse Y")*sensitivity,0,0));
 }

 // Kicks the pitch up by amount degrees.
 public virtual void  Recoil (float amount)
 {
 transform.Rotate(new Vector3(-amount,0,0));
 }
}
