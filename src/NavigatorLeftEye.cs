/*
 * Draws a circular enemy radar centred on the left quarter of a 1280x800 reference screen. OnGUI
 * scales the GUI to the real screen, draws the background and compass, rotates by the holder's
 * negative yaw, and then draws a marker for every object carrying each tag. ConvertToNavPosition
 * turns a world position into a point on a ring of radius Radious around inposition, which Start
 * must set first. Nothing is drawn while powerbar reports game over.
 */
using System;
using UnityEngine;

[Serializable]
public class NavigatorLeftEye : MonoBehaviour
{
    /// <summary>
    /// Defaults for the reference resolution and the ring radius; the ring centre is derived from
    /// Swidth and Sheight in Start.
    /// </summary>
    public NavigatorLeftEye()
    {
        Size = 400;
        Distance = 100f;
        PositionOffset = new Vector2(0f, 0f);
        Radious = 150f;
        Swidth = 1280;
        Sheight = 800;
    }

    public virtual void Start()
    {
        inposition.x = Swidth / 4;
        inposition.y = Sheight / 2;
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// World x maps to screen x, and world z maps to screen y inverted because GUI y grows
    /// downward. Only the direction is kept, so every marker lands on the ring. Example: centre
    /// (320,400), enemy 30 right and 40 ahead gives offset (30,-40), direction (0.6,-0.8) and
    /// result (410,280). An enemy at the same x and z gives a zero direction and sits on the
    /// centre.
    /// </summary>
    public virtual Vector2 ConvertToNavPosition(Vector3 pos)
    {
        Vector2 navPosition = default(Vector2);
        navPosition.x = (
            inposition.x + 
            (pos.x - (transform.position.x))
        );
        navPosition.y = (
            inposition.y - 
            (pos.z - (transform.position.z))
        );
        Vector2 offset = navPosition - inposition;
        Vector2 direction = offset.normalized;
        Vector2 toPos = (inposition + direction * Radious);
        return toPos;
    }

    public virtual void DrawNav(GameObject[] enemylists, Texture2D navtexture)
    {
        for (int i = 0; i < enemylists.Length; i++)
        {
            Vector2 navPosition = ConvertToNavPosition(
                enemylists[i].transform.position
            );
            GUI.DrawTexture(
                new Rect(
                    navPosition.x - (navtexture.width / 2), 
                    navPosition.y - (navtexture.height / 2), 
                    navtexture.width, 
                    navtexture.height
                ), 
                navtexture
            );
        }
    }

    /// <summary>
    /// Scales both axes by the width ratio, which keeps the layout's proportions; a 1920-wide
    /// screen gives scale 1.5.
    /// </summary>
    public static void AutoResize(int screenWidth, int screenHeight)
    {
        Vector2 ratio = new Vector2(
            (Screen.width / (float)screenWidth), 
            (Screen.height / (float)screenHeight)
        );
        GUI.matrix = Matrix4x4.TRS(
            Vector3.zero, Quaternion.identity, new Vector3(
                ratio.x, ratio.x, 1f
            )
        );
    }

    public virtual void OnGUI()
    {
        AutoResize(Swidth, Sheight);
        if (powerbar.game_Over) return;

        GUI.DrawTexture(
            new Rect(
                Swidth / 4 - NavBG.width / 2, 
                (Sheight / 2) - (NavBG.height / 2), 
                NavBG.width, NavBG.height
            ), NavBG
        );
        GUI.DrawTexture(
            new Rect(
                Swidth / 4 - NavCompass.width / 2, 
                (Sheight / 2) - (NavCompass.height / 2), 
                NavCompass.width, NavCompass.height
            ), NavCompass
        );
        Vector2 pivot = new Vector2(Screen.width / 4, (Sheight / 2f) * Screen.width / Swidth);
        GUIUtility.RotateAroundPivot(-transform.eulerAngles.y, pivot);
        // Enemy
        for (int i = 0; i < EnemyTag.Length; i++)
        DrawNav(
            GameObject.FindGameObjectsWithTag(EnemyTag[i]), Navtexture[i]
        );
    }

    public virtual void Main()
    {
    }

    private Vector2 inposition;
    public float Size;
    public float Distance;
    public Texture2D[] Navtexture;
    public string[] EnemyTag;
    public Texture2D NavCompass;
    public Texture2D NavBG;
    public Vector2 PositionOffset;
    public float Radious;
    public bool MapRotation;
    public PowerBar powerbar;
    public int Swidth;
    public int Sheight;
}
