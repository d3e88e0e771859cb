using UnityEngine;

//The aim button's joystick; no script calls it
[System.Serializable]
public class JoystickSingle : MonoBehaviour {
}
