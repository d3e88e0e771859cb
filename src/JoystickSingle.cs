using UnityEngine;

//The aim button's joystick; nothing calls it yet
[System.Serializable]
public class JoystickSingle : MonoBehaviour {
}
