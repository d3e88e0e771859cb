using UnityEngine;

//Attach to the player
[System.Serializable]
[RequireComponent(typeof(CharacterController))]
public class FPScontroller : MonoBehaviour {
 public float walkSpeed=4;
 public float runSpeed=8;
 public KeyCode runKey=KeyCode.LeftShift;
 public bool canRun=true;
 public bool Running;
 private CharacterController controller;
 public virtual void  Awake ()
 {
 controller = GetComponent<CharacterController>();
 }

 // Update is called once per frame
 public virtual void  Update ()
 {
 Vector3 move = new Vector3(Input.GetAxis("Horizontal"),0,Input.GetAxis("Vertical"));
 // Running needs the run key held, forward movement and canRun.
 Running = canRun && Input.GetKey(runKey) && move.z > 0;
 controller.Move(transform.TransformDirection(move) * (Running ? runSpeed : walkSpeed) * Time.deltaTime);
 }
}
