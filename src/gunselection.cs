/*
 * Runs the weapon shop. The arrow buttons slide the shown gun model away and bring the next one to
 * the origin with iTween, and the lower-right button buys, equips or unequips the shown gun using
 * the cash saved in PlayerPrefs. Each gun's state is stored under GUN plus its index: 0 not owned,
 * 1 owned, 2 equipped. Play hides the ad banner and loads GamePlay after one second.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class gunselection : MonoBehaviour {
 public GameObject[] guns;
public GUIStyle Play_,left_,right_,cash_,ammount_,gunName,Buy_,Equip_,selected_;
public int[] Amount;
public int Swidth=1280,Sheight=800;
public int next=0;
public GameObject Main_Music;
public AudioClip buy_sound,eqp_sound;
public Texture loading,bg;
public bool load_bool=false;
 // Use this for initialization
 public virtual void  Start ()
 {
 iTween.MoveTo(guns[next],Vector3.zero,2);
 // Gun 0 is set to equipped every time this scene starts.
 PlayerPrefs.SetInt("GUN"+0,2);
 if(PlayerPrefs.GetInt("Music",1) ==1)
 Main_Music.audio.Play();
 }
 
 // Update is called once per frame
 public virtual void  Update ()
 {
 if(Input.GetKeyUp(KeyCode.Escape))
 {
 Application.LoadLevel("Main");
 }
 }

 public virtual void  OnGUI()
 {
 AutoResize(Swidth,Sheight);
 if(load_bool)
  GUI.DrawTexture(new Rect(0,0,Swidth,Sheight),bg);
 else
 {
 if(next>0)
 if(GUI.Button(new Rect(35,Sheight/2-83,156,166),"",left_))
 {
 // Going left, the old gun moves to x 20; going right, it moves to -20. Each move takes two
 // seconds.
 iTween.MoveTo(guns[next],new Vector3(20,0,0),2);
 next--;
 iTween.MoveTo(guns[next],Vector3.zero,2);
 }
 
 if(next<guns.Length-1)
 if(GUI.Button(new Rect(Swidth-156-35,Sheight/2-83,156,166),"",right_))
 {
 iTween.MoveTo(guns[next],new Vector3(-20,0,0),2);
 next++;
 iTween.MoveTo(guns[next],Vector3.zero,2);
 }
 GUI.Label(new Rect(35,35,96,86),""+(PlayerPrefs.GetInt("Cash",0)),cash_);
 GUI.Label(new Rect(Swidth/2 - 96/2,Sheight-86- 106,96,86),"WEAPON: "+guns[next].name,gunName);
 GUI.Label(new Rect(Swidth/2 - 96/2,Sheight-86-25,96,86),"BUY FOR: $"+Amount[next],ammount_);
 if(GUI.Button(new Rect(35,Sheight-97-35,286,97),"",Play_))
 {
 load_bool= true;
 GameObject.FindGameObjectWithTag("AdMob").SendMessage("HideBanner");
 StartCoroutine(LoadLevel());
 }
 
 if(PlayerPrefs.GetInt("GUN"+next,0)==0)
 if(GUI.Button(new Rect(Swidth-286-35,Sheight-97-35,286,97),"",Buy_))
 {
 // Buying needs enough cash and takes the price off: 150 with a price of 100 leaves 50 and marks
 // the gun owned. With too little cash nothing happens.
 if(PlayerPrefs.GetInt("Cash",0)>=Amount[next])
 {
 PlayerPrefs.SetInt("Cash",PlayerPrefs.GetInt("Cash",0)-Amount[next]);
 PlayerPrefs.SetInt("GUN"+next,1);
 if(PlayerPrefs.GetInt("Sound",1) ==1)
 {
 audio.clip = buy_sound;
 audio.Play();
 }
 }
 }
 
 if(PlayerPrefs.GetInt("GUN"+next,0)==1)
 if(GUI.Button(new Rect(Swidth-286-35,Sheight-97-35,286,97),"",Equip_))
 {
 PlayerPrefs.SetInt("GUN"+next,2);
 if(PlayerPrefs.GetInt("Sound",1) ==1)
 {
 audio.clip = eqp_sound;
 audio.Play();
 }
 }
 
 // Only one of the three buttons matches a gun's state; pressing the equipped button sets it back
 // to owned.
 if(PlayerPrefs.GetInt("GUN"+next,0)==2)
 if(GUI.Button(new Rect(Swidth-286-35,Sheight-97-35,286,97),"",selected_))
 {
 PlayerPrefs.SetInt("GUN"+next,1);
 }
 }
 }

 public virtual IEnumerator LoadLevel()
 {
 yield return new WaitForSeconds(1);
 Application.LoadLevel("GamePlay");
 }

 public static void AutoResize(int screenWidth, int screenHeight)
     {
       
         Vector2 ratio = new Vector2(Screen.width / (float)screenWidth, Screen.height / (float)screenHeight);
  GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(ratio.x, ratio.y, 1)); }
}
