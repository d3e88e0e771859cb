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
 // Scaled by deltaTime, so rotationSpeed is in degrees a second.
 gameObject.transform.Rotate(rotationSpeed * Time.deltaTime);
 }
}
