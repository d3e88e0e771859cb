/*
 * Runs one gameplay scene's HUD and round flow. Start resets power, cash and slide positions. Each
 * frame, Update toggles pause on Escape, advances the VS, win, lose and fight slides, and ends the
 * round when power runs out. OnGUI draws the pause screen, the health labels or the lose screen. A
 * win or a loss sets game_Over, which stops further loss checks and the health display, and starts
 * FadeEffect, which reloads the scene. Level progress, cash and the control choice live in
 * PlayerPrefs, and all GUI is laid out in a 1280x800 design space that AutoResize scales.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class PowerBar : MonoBehaviour
{
 public GUISkin gui;
 public Texture p1_progressBarEmpty;

 public Texture p1_progressBarFull;
 public Texture p1_powerBarFull;
 public Texture Bot1_Tex; 
 //Variables for player ..
 public float P1_power;
 public float Swidth = 1280f;
 public float Sheight = 800f;
 public GUIStyle Heart_;
 
 //VS
 public float p1_pos=-1280;
 public float p2_pos=1280;
 public float vs_pos=-800;
 public float bar_Pos=-500;
 public Texture vs_bg;
 public bool Vs_bool=false;
 
 //Win
 public float Winp1_pos=-1280;
 public float Winp2_pos=1280;
 public float Win_pos=-800;
 public bool Win_bool=false;
 
 //Lose
 public float Losep1_pos=-1280;
 public float Losep2_pos=1280;
 public float Lose_pos=-800;
 public bool Lose_bool=false;
 public GameObject[] R1_Tex;
 //Fight
 public bool fight_bool=true;
 public float fight_;
 public float win_;
 public bool lose_bool;
 public float lose_;
 
 //Pause...
 public Transform cam_pos;
 public bool pause_bool=false;
 public Texture pause_bg;
 public bool game_Over=false;
 public GUIStyle gui_style;
	public GUIStyle Text_style;
 public  float Timer;
 public bool Time_Over = false;
 private float time_;
 public GameObject[] Enemy; 
 public int Enext = 0;
 public GUIStyle z_Style;
 public GUIStyle pepl_Style; 
 public int Total_Z=0;
 public int Total_A=0;
 public GameObject bg_sound;
 private int rescued_;
 private int cash_;
 public int Kill_Limit;
 public int rescue_limit;
 public bool gameEnd;
 public bool gyro_;
 public bool touch = false;
 public bool main_selection = true;
 public GUIStyle gyro_btn;
 public GUIStyle touch_btn;
 public GUIStyle gyro_btn1;
 public GUIStyle touch_btn1;
 public Texture control;
 public FPSMouseLook mouselook;
 public  FPSMouseLook mouselook1;
 public  Vector2 ratio= new Vector2();
 public Rect View_rect = new Rect();
 public Texture lose_texture;
 public Texture[] count_tex;
 /// <summary>
 /// Picks which count_tex entry YouLose draws; FadeEffect sets it to 0, 1 and 2, so count_tex needs
 /// at least three textures.
 /// </summary>
 public int c_index;
 public virtual void Start ()
 {
 P1_power=1f;
 Screen.sleepTimeout=SleepTimeout.NeverSleep;
 // cash_ starts from the saved cash, so kills add to the stored total instead of restarting from
 // zero.
 cash_ = PlayerPrefs.GetInt("Cash",0);
 p1_pos=-1280;
 p2_pos=1280;
 vs_pos=-800;
 time_ = Timer;
 Time_Over=false;
 ADD();
 // Music defaults to on, because a missing key reads as 1. This branch needs an object tagged
 // Bg_Sound that has an AudioSource.
 if(PlayerPrefs.GetInt("Music",1) ==1)
  {
 bg_sound = GameObject.FindGameObjectWithTag("Bg_Sound");
 bg_sound.audio.Play();
  }
 gyro_ = true;
    gameObject.SendMessage("EnableGyro");
 }

 public virtual IEnumerator startpause()
 {
 yield return new WaitForSeconds(1);
 }

 /// <summary>
 /// c_index steps 0, 1, 2 at 1.5 second intervals, and the current scene reloads about 4.5 seconds
 /// after the win or loss. WaitForSeconds uses scaled time, so pausing with timeScale 0 holds the
 /// countdown.
 /// </summary>
 public virtual IEnumerator FadeEffect()
 {
  c_index=0;
  yield return new WaitForSeconds(1.5f);
  c_index=1;
  yield return new WaitForSeconds(1.5f);
  c_index=2;
  yield return new WaitForSeconds(1.5f);
  Application.LoadLevel(Application.loadedLevel);
 }

 public virtual void  Rescued ()
 {
 rescued_+=1;
 }

 public virtual void  Killed ()
 {
 // Each kill adds 5 and saves at once, so a stored 100 becomes 105 even if the round is later
 // lost.
 cash_ += 5;
 rescued_ +=1;
 PlayerPrefs.SetInt("Cash",cash_);
 }
 //AD...

 public virtual void  ADD ()
 {
	Chartboost.CBBinding.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE");	
 }
 //Win or Lose...

 public virtual void  uWin ()
 {
 game_Over = true;
 Win_bool = true;
 // Scenes Level0 to Level4 save the next number in Level, e.g. winning Level2 stores 3; any other
 // scene name leaves Level unchanged.
 if(Application.loadedLevelName.Equals("Level0") )
 {
 PlayerPrefs.SetInt("Level",1);
 }
 else
 if(Application.loadedLevelName.Equals("Level1") )
 {
 PlayerPrefs.SetInt("Level",2);
 }
 else
 if(Application.loadedLevelName.Equals("Level2") )
 {
 PlayerPrefs.SetInt("Level",3);
 }
 else
 if(Application.loadedLevelName.Equals("Level3") )
 {
 PlayerPrefs.SetInt("Level",4);
 }
 else
 if(Application.loadedLevelName.Equals("Level4") )
 {
 PlayerPrefs.SetInt("Level",5);
 }
 StartCoroutine(FadeEffect());
 }

 public virtual void  uLose ()
 {
 game_Over = true;
 Lose_bool = true;
 StartCoroutine(FadeEffect());
 }

 public virtual void  LevelUnlock ()
 {
 if(Application.loadedLevel < 5)
 PlayerPrefs.SetInt("Level" + ((Application.loadedLevel) - 1),1);
 ClearPref (); 
 }

 public virtual void  Update ()
 {
 
 if(Input.GetKeyUp(KeyCode.Escape))
 {
   // Escape shows an interstitial and toggles pause. timeScale 0 freezes every deltaTime-driven
   // slide below, and OnGUI then draws the pause screen.
   HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
	HZInterstitialAd.show();
 if(pause_bool ==false)
 {
 
 Time.timeScale =0;
 pause_bool = true;
 }
 else
 {
 Time.timeScale = 1;
 pause_bool = false;
 }
 }
 
 VsAnimation();
 WinAnimation();
 LoseAnimation();
 FightAnimation();
 // The test is strictly below zero, so power of exactly 0 does not lose. The game_Over check lets
 // uLose, and with it FadeEffect, start only once.
 if(P1_power < 0)
 {
 if(game_Over==false)
 uLose();
 }
 }

 /// <summary>
 /// While Win_bool is set, the two side pieces move from -1280 and 1280 toward 0 at 1000 units a
 /// second (about 1.28 s), and the middle one moves from -800 at 800. When the flag is clear they
 /// slide back out. The test comes before the step, so a value can end a frame slightly past its
 /// target. Lose and VS use the same pattern.
 /// </summary>
 public virtual void  WinAnimation()
 {
 if(Win_bool)
 {
 if(Winp1_pos < 0)
 Winp1_pos += Time.deltaTime * 1000;
 if(Winp2_pos > 0)
 Winp2_pos -= Time.deltaTime * 1000;
 if(Win_pos < 0)
 Win_pos += Time.deltaTime * 800;
 }
 else
 {
 if(Winp1_pos > -1280)
 Winp1_pos -= Time.deltaTime * 1000;
 if(Winp2_pos < 1280)
 Winp2_pos += Time.deltaTime * 1000;
 if(Win_pos > -800)
 Win_pos -= Time.deltaTime * 800;
 }
 }

 public virtual void  LoseAnimation ()
 {
 if(Lose_bool)
 {
 if(Losep1_pos < 0)
 Losep1_pos += Time.deltaTime * 1000;
 if(Losep2_pos > 0)
 Losep2_pos -= Time.deltaTime * 1000;
 if(Lose_pos < 0)
 Lose_pos += Time.deltaTime * 800;
 }
 else
 {
 if(Losep1_pos > -1280)
 Losep1_pos -= Time.deltaTime * 1000;
 if(Losep2_pos < 1280)
 Losep2_pos += Time.deltaTime * 1000;
 if(Lose_pos > -800)
 Lose_pos -= Time.deltaTime * 800;
 }
 }

 public virtual void  VsAnimation()
 {
 if(Vs_bool)
 {
 if(p1_pos < 0)
 p1_pos += Time.deltaTime * 1000;
 if(p2_pos > 0)
 p2_pos -= Time.deltaTime * 1000;
 if(vs_pos < 0)
 vs_pos += Time.deltaTime * 800;
 }
 else
 {
 if(p1_pos > -1280)
 p1_pos -= Time.deltaTime * 1000;
 if(p2_pos < 1280)
 p2_pos += Time.deltaTime * 1000;
 if(vs_pos > -800)
 vs_pos -= Time.deltaTime * 800;
 }
 }

 /// <summary>
 /// Moves bar_Pos down at 300 units a second until the empty bar's top edge meets the bottom of the
 /// design area, and back to -500 once fight_bool is cleared. The texture's height is read on every
 /// frame while fight_bool is set.
 /// </summary>
 public virtual void  FightAnimation()
 {
 if(fight_bool)
 {
 if(bar_Pos < Sheight - p1_progressBarEmpty.height)
 bar_Pos += Time.deltaTime * 300;
 }
 else
 if(bar_Pos > -500)
 bar_Pos -= Time.deltaTime * 300;
 }

 /// <summary>
 /// Both buttons set timeScale back to 1 and clear main_selection. Touch enables both FPSMouseLook
 /// scripts and saves Control 1; gyro disables them and saves Control 2.
 /// </summary>
 public virtual void  ControlSelection()
 {
 GUI.depth = -1;
 GUI.DrawTexture(new Rect(0,0,Swidth,Sheight),control);
 if(GUI.Button(new Rect(Swidth/2 + 50,Sheight/2 - 194 + 50, 436, 388),"",touch_btn))
 {
 Time.timeScale = 1;
 main_selection = false;
 mouselook.enabled = true;
 mouselook1.enabled = true;
 gyro_ = false;
         gameObject.SendMessage("DisableGyro");
 PlayerPrefs.SetInt("Control",1);
 }
 
 if(GUI.Button(new Rect(Swidth/2 - (436 + 50),Sheight/2 - 194 + 50,436,388),"",gyro_btn))
 {
 Time.timeScale = 1;
 main_selection = false;
 mouselook.enabled = false;
 mouselook1.enabled = false;
 gyro_ = true;
         gameObject.SendMessage("EnableGyro");
 PlayerPrefs.SetInt("Control",2);
 }
 }

 /// <summary>
 /// The one top-right button names the current mode, and clicking it switches to the other with the
 /// same look-script and Control changes, but timeScale is left as it is. Gyro mode also shows the
 /// saved Sensor text.
 /// </summary>
 public virtual void  ControlSelectionSmall()
 {
 GUI.depth = -1;
 
 if(!gyro_)
 if(GUI.Button(new Rect(Swidth - (256+20),300,256,160),"",touch_btn1))
 {
 main_selection = false;
 mouselook.enabled = false;
 mouselook1.enabled = false;
 gyro_ = true;
         gameObject.SendMessage("EnableGyro");
 PlayerPrefs.SetInt("Control",2);
 }
 if(gyro_)
 {
 if(GUI.Button(new Rect(Swidth - (256+20),300,256,160),"",gyro_btn1))
 {
 main_selection = false;
 mouselook.enabled = true;
 mouselook1.enabled = true;
 gyro_ = false;
         gameObject.SendMessage("DisableGyro");
 PlayerPrefs.SetInt("Control",1);
 }
 GUI.Label(new Rect(Swidth - (256 + 20),400,256,160),"Sensor: "+PlayerPrefs.GetString("Sensor","No"),Text_style);
 }
 }

 public virtual void  OnGUI()
 {
 PowerBar.AutoResize((int)(Swidth),(int)(Sheight));
 
 // Pause takes priority. Otherwise health shows until game_Over, a win draws nothing more, and a
 // loss draws the lose screen with its count.
 if(pause_bool )
 Pause_Screen();
 else
 if(game_Over == false)
 {
 Player_PowerBar();
 }
 else
 if(Win_bool == true)
 {
 }
 else
 if(Lose_bool == true)
 {
 YouLose();
 }
 }

 public virtual void  Awake()
 {
     ratio.x = Screen.width/Swidth;
  ratio.y = Screen.height/Sheight; 
  View_rect = new Rect(0,0,Swidth * ratio.x,Sheight * ratio.x);
 }

 public virtual void  Pause_Screen()
 {
 GUI.DrawTexture(new Rect(Swidth/2 - (pause_bg.width/2),Sheight/2 - (pause_bg.height/2),pause_bg.width,pause_bg.height),pause_bg);
 GUI.BeginGroup(new Rect(0,0,Swidth,Sheight));
 // At the 1280 design width the three 276-wide buttons start at x 184, 502 and 820. Menu and
 // Restart reset timeScale, which otherwise stays at 0 after the scene load.
 if(GUI.Button(new Rect(Swidth/2 - (276 + 180),Sheight - 220,276,85),"",gui.GetStyle("Menu")))
 {
 Application.LoadLevel("Main");
 Time.timeScale = 1;
 }
 
 if(GUI.Button(new Rect(Swidth/2 - 138,Sheight - 220,276,85),"",gui.GetStyle("Restart")))
 {
 Time.timeScale = 1;
 ClearPref();
 Application.LoadLevel(Application.loadedLevel);
 }
 
 if(GUI.Button(new Rect(Swidth/2 + 180,Sheight - 220,276,85),"",gui.GetStyle("Resume")))
 {
 pause_bool = false;
 Time.timeScale = 1;
 }
 GUI.EndGroup();
 }

 public virtual void  ClearPref()
 {
 PlayerPrefs.SetInt("Round",0);
 PlayerPrefs.SetInt("Win",0);
 PlayerPrefs.SetInt("Lose",0);
 }

 public virtual void  YouLose()
 {
 GUI.DrawTexture(new Rect(0,0,Swidth,Sheight),lose_texture);
 GUI.DrawTexture(new Rect(Swidth/2 + Swidth/4 - count_tex[c_index].width/2,Sheight/2 + 80,count_tex[c_index].width,count_tex[c_index].height),count_tex[c_index]);
 GUI.DrawTexture(new Rect(Swidth/4 - count_tex[c_index].width/2,Sheight/2 + 80,count_tex[c_index].width,count_tex[c_index].height),count_tex[c_index]);
 }
 
 public virtual void  Player_PowerBar()
 {
 // P1_power starts at 1 and shows as a percent rounded by F0, so 0.456 reads 46%. The same label
 // is drawn at the top left and just right of centre.
 float health = (P1_power*100);
 GUI.Label(new Rect(20,20,68,62),health.ToString("F0")+ "%",Heart_);
 
 GUI.Label(new Rect(Swidth/2 + 20,20,68,62),health.ToString("F0")+ "%",Heart_);
 }

 
 //Set_Value_Player_one

 public virtual void  SetPower_p1(float dec_power)
 {
 // No floor is applied: at 0.1, a hit of 0.3 leaves -0.2, which Update turns into a loss.
 P1_power =  P1_power - dec_power;
 }
  public static void AutoResize(int screenWidth, int screenHeight)
     {
       
         Vector2 ratio = new Vector2(Screen.width / (float)screenWidth, Screen.height / (float)screenHeight);
  // Scales all GUI by the width ratio on both axes, which keeps the design aspect; a 1920-wide
  // screen gives 1.5.
  GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(ratio.x, ratio.x, 1)); }
}
