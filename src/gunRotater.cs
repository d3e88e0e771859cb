using UnityEngine;

//Attach to each gun on gun selection panel
[System.Serializable]
public class gunRotater : MonoBehaviour {
 public Vector3 rotationSpeed; //Rotation
 // Use this for initialization
 public virtual void  Start ()
 {
 }
 
 // Update is called once per frame
 public virtual void  Update ()
 {
 // Not scaled by deltaTime, so the spin speed follows frame rate.
 gameObject.transform.Rotate(rotationSpeed);
 }
}
