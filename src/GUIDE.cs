/*
 * Shows a how-to-play screen drawn with immediate-mode GUI at a fixed 1280x800 layout scaled to
 * the real screen. It draws the hint image selected by index, plus a combo image when index is 12.
 * Pressing Escape or the skip button loads the Main scene.
 */
using System;
using UnityEngine;
using GUI = UnityEngine.GUI;

[Serializable]
public class GUIDE : MonoBehaviour
{
    public Texture[] Hint_Tex;
    public Texture HowToPlay;
    public GUIStyle LabelStyle;
    public GUIStyle gui_Skip;
    public Texture B_Skip;
    public Texture combo_Tex;
    public Animator Anim;
    public int index;
    private int Swidth=1280;
	private int Sheight=800;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
            Application.LoadLevel("Main");
    }

    public virtual void OnGUI()
    {
        AutoResize(Swidth, Sheight);

        GUI.DrawTexture(new Rect(20f, 20f, HowToPlay.width, HowToPlay.height), HowToPlay);
        if (GUI.Button(new Rect(Swidth-30-B_Skip.width, 60f, B_Skip.width, B_Skip.height), string.Empty, gui_Skip))
            Application.LoadLevel("Main");
        if (index <= 12)
            GUI.DrawTexture(new Rect(20f, 250f, Hint_Tex[index].width, Hint_Tex[index].height), Hint_Tex[index]);
        if (index == 12)
            GUI.DrawTexture(new Rect(295f, 350f, combo_Tex.width, combo_Tex.height), combo_Tex);
    }

    /// <summary>
    /// Scales all later GUI drawing by actual size over design size, so layout coordinates stay in
    /// 1280x800 units. For example, a 1920x1200 screen gives a factor of 1.5 on both axes.
    /// </summary>
    public static void AutoResize(int screenWidth, int screenHeight)
    {
        Vector2 ratio = new Vector2(Screen.width / (float)screenWidth, Screen.height / (float)screenHeight);
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(ratio.x, ratio.y, 1f));
    }

    public virtual void Main()
    {
    }
}
