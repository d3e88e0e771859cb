/*
 * Shows a full-screen background for two seconds and then loads the Main scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SplashScreen : MonoBehaviour {
 public Texture bg;
 public int Sheight=800;
 public int Swidth=1280;
 public virtual void  Start ()
 {
StartCoroutine(Splash());
 }

 public virtual IEnumerator Splash() {
yield return new WaitForSeconds(2);
Application.LoadLevel("Main");
 }
 public virtual void  OnGUI()
 {
AutoResize(Swidth,Sheight);
GUI.DrawTexture(new Rect(0,0,Swidth,Sheight),bg);
 }

 public virtual void  EnableStory()
 {
 enabled = true;
 gameObject.SendMessage("DisableMain");
 }
 /// <summary>
 /// Stretches the 1280x800 design area to fill the screen by scaling each axis by its own ratio, so
 /// 1920x1080 gives 1.5 by 1.35.
 /// </summary>
 public static void AutoResize(int screenWidth, int screenHeight)
     {
       
         Vector2 ratio = new Vector2(Screen.width / (float)screenWidth, Screen.height / (float)screenHeight);
  GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(ratio.x, ratio.y, 1)); }
}
