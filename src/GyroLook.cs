using UnityEngine;

//Attach to the PowerBar's object; receives EnableGyro and DisableGyro
[System.Serializable]
public class GyroLook : MonoBehaviour {
 public Transform lookObject;
 public bool gyro=false;
 public virtual void  Awake ()
 {
 lookObject = GameObject.FindWithTag("LookObject").transform;
 }

 public virtual void  EnableGyro ()
 {
 Input.gyro.enabled = true;
 PlayerPrefs.SetString("Sensor",SystemInfo.supportsGyroscope ? "Yes" : "No");
 gyro = true;
 }

 public virtual void  DisableGyro ()
 {
 Input.gyro.enabled = false;
 gyro = false;
 }

 // Update is called once per frame
 public virtual void  Update ()
 {
 // The look takes the phone's turn.
 if(gyro)
 lookObject.rotation = Input.gyro.attitude;
 }
}
