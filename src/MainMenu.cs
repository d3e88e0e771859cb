using UnityEngine;

//Attach to the Main scene's object, beside a disabled SplashScreen for the story
[System.Serializable]
public class MainMenu : MonoBehaviour {
 public Texture bg;
 public GUIStyle Play_,HowToPlay_,Story_;
 public int Swidth=1280,Sheight=800;

 public virtual void  OnGUI()
 {
 SplashScreen.AutoResize(Swidth,Sheight);
 GUI.DrawTexture(new Rect(0,0,Swidth,Sheight),bg);
 if(GUI.Button(new Rect(Swidth/2-143,Sheight/2-150,286,97),"",Play_))
 Application.LoadLevel("GunSelection");
 if(GUI.Button(new Rect(Swidth/2-143,Sheight/2-30,286,97),"",HowToPlay_))
 Application.LoadLevel("Guide");
 if(GUI.Button(new Rect(Swidth/2-143,Sheight/2+90,286,97),"",Story_))
 gameObject.SendMessage("EnableStory");
 }

 // The story's SplashScreen sends this; the menu draws nothing while the story shows.
 public virtual void  DisableMain()
 {
 enabled = false;
 }
}
