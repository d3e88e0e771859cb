using System.Linq;
using UnityEngine;
using Xunit;

public class HudTests : Play
{
    /// <summary>
    /// Looked up again on each use, so after a scene reload it returns the new PowerBar.
    /// </summary>
    PowerBar Bar => Find<PowerBar>();

    [Fact]
    public void HealthShowsInBothEyesAndFallsWithDamage()
    {
        Load("GamePlay");
        // Both health labels start at 100%, at x 20 and 660, so the right eye is the left shifted
        // by 640.
        Assert.Equal(new[] { 20f, 660f }, Engine.drawn.Where(d => d.text == "\"100%\"").Select(d => d.rect.x));
        // The test expects a power of 0.544 to show as 46% in both eyes on the next frame.
        Bar.SetPower_p1(0.544f);
        Engine.Frame();
        Assert.Equal(2, Count("\"46%\""));
    }

    [Fact]
    public void HealthBelowZeroLosesCountsDownAndReloads()
    {
        Load("GamePlay");
        PowerBar bar = Bar;
        // A power of 1 must not end the game, while 0.01 sets the lose state on the next frame.
        bar.SetPower_p1(1);
        Engine.Frame();
        Assert.False(bar.game_Over);
        bar.SetPower_p1(0.01f);
        Engine.Frame();
        Assert.True(bar.Lose_bool);
        Assert.True(Drew("texture", "lose_texture"));
        Assert.Equal(2, Count("count_tex0"));
        // While lost, the radar background is not drawn.
        Assert.False(Drew("texture", "NavBG"));
        // The countdown image goes from count_tex0 to count_tex1 within 1.5 seconds, and 4.6
        // seconds in all bring a new PowerBar with power back at 1.
        Engine.Run(1.5f);
        Assert.Equal(2, Count("count_tex1"));
        Engine.Run(3.1f);
        Assert.NotSame(bar, Bar);
        Assert.Equal(1, Bar.P1_power);
    }

    [Fact]
    public void KillsAddFiveCashToTheSavedCash()
    {
        PlayerPrefs.SetInt("Cash", 10);
        Load("GamePlay");
        Bar.Killed();
        Bar.Killed();
        // Starting from 10, two kills give 20, so each kill adds 5.
        Assert.Equal(20, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void WinAndUnlockSaveLevels()
    {
        // Level2 is the GamePlay scene under another name, so the same bar can be tested where the
        // scene name differs.
        Engine.AddScene("Level2", Scenes.GamePlayScene);
        Load("GamePlay");
        // In GamePlay a win leaves Level at 0, and unlocking with Round 3 sets Level3 to 1 and
        // clears Round.
        Bar.uWin();
        Assert.Equal(0, PlayerPrefs.GetInt("Level"));
        PlayerPrefs.SetInt("Round", 3);
        Bar.LevelUnlock();
        Assert.Equal(1, PlayerPrefs.GetInt("Level3"));
        Assert.Equal(0, PlayerPrefs.GetInt("Round"));
        Load("Level2");
        Bar.uWin();
        Engine.Frame();
        // In Level2 a win saves Level 3 and draws nothing on the next frame, and unlocking leaves
        // Level4 at 0.
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
        Assert.Empty(Engine.drawn);
        Bar.LevelUnlock();
        Assert.Equal(0, PlayerPrefs.GetInt("Level4"));
    }

    [Fact]
    public void EscapePausesWithAnAdAndFrozenTimeUntilResume()
    {
        Load("GamePlay");
        Engine.Key("escape");
        Assert.True(Logged("Heyzap interstitial"));
        Assert.Equal(0, Time.timeScale);
        // With time scale 0, a full second of Engine.Run moves neither Time.time nor the bar's
        // bar_Pos.
        float time = Time.time, slide = Bar.bar_Pos;
        Engine.Run(1);
        Assert.Equal(time, Time.time);
        Assert.Equal(slide, Bar.bar_Pos);
        Assert.True(Drew("texture", "pause_bg") && Drew("button", "Menu") && Drew("button", "Restart"));
        Press("Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Bar.pause_bool);
    }

    [Fact]
    public void PauseMenuRestartsOrGoesToTheMenuWithTimeRunning()
    {
        Load("GamePlay");
        PowerBar bar = Bar;
        // Win is set beforehand so the test can see Restart clear it.
        PlayerPrefs.SetInt("Win", 2);
        Engine.Key("escape");
        Press("Restart");
        Assert.NotSame(bar, Bar);
        Assert.Equal(0, PlayerPrefs.GetInt("Win"));
        Assert.Equal(1, Time.timeScale);
        Engine.Key("escape");
        Press("Menu");
        Assert.Equal("Main", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PauseStopsTheLoseCountdown()
    {
        Load("GamePlay");
        Bar.SetPower_p1(2);
        Engine.Frame();
        Engine.Key("escape");
        // Six paused seconds leave the countdown at index 0 with the lose state still set.
        Engine.Run(6);
        Assert.Equal(0, Bar.c_index);
        Assert.True(Bar.Lose_bool);
    }

    [Fact]
    public void ControlChoiceSwitchesLooksAndGyroAndSavesIt()
    {
        Load("GamePlay");
        PowerBar bar = Bar;
        GyroLook gyro = Find<GyroLook>();
        Assert.True(gyro.gyro && bar.mouselook.enabled);
        Assert.Equal("Yes", PlayerPrefs.GetString("Sensor"));
        // Time scale and the GUI matrix are reset so that clicks land in screen pixels and the
        // test can see ControlSelection restore time scale 1.
        Time.timeScale = 0;
        GUI.matrix = Matrix4x4.identity;
        // A click at (300, 400) picks gyro: both mouse looks off, Control saved as 2.
        Engine.click = new Vector2(300, 400);
        bar.ControlSelection();
        Assert.False(bar.mouselook.enabled || bar.mouselook1.enabled);
        Assert.True(gyro.gyro && bar.gyro_);
        Assert.Equal((2, 1f), (PlayerPrefs.GetInt("Control"), Time.timeScale));
        // A click at (1100, 350) in the small selector switches to mouse look and saves Control 1.
        Engine.click = new Vector2(1100, 350);
        bar.ControlSelectionSmall();
        Assert.True(bar.mouselook.enabled && bar.mouselook1.enabled);
        Assert.False(gyro.gyro || bar.gyro_);
        Assert.Equal(1, PlayerPrefs.GetInt("Control"));
        // Without a gyroscope the same click keeps gyro, shows "Sensor: No" and saves 2.
        SystemInfo.supportsGyroscope = false;
        Engine.click = new Vector2(1100, 350);
        bar.ControlSelectionSmall();
        Assert.True(gyro.gyro && Drew("label", "\"Sensor: No\""));
        Assert.Equal(2, PlayerPrefs.GetInt("Control"));
        // A click at (800, 400) in the large selector turns gyro off and saves 1.
        Engine.click = new Vector2(800, 400);
        bar.ControlSelection();
        Assert.False(gyro.gyro);
        Assert.Equal(1, PlayerPrefs.GetInt("Control"));
    }

    [Fact]
    public void RadarMarksEachEnemyOnTheRingTurnedWithTheLook()
    {
        Load("GamePlay");
        Assert.Equal(2, Count("NavBG"));
        // Markers start at (312, 242) and (952, 242), and tilting the look by 90 moves each by
        // (-150, +150).
        Assert.Equal(new[] { (312f, 242f), (952f, 242f) }, Markers());
        Engine.Tilt(0, 90);
        Engine.Frame();
        Assert.Equal(new[] { (162f, 392f), (802f, 392f) }, Markers());
        // Changing the screen height leaves the markers where they were.
        Screen.height = 720;
        Engine.Frame();
        Assert.Equal(new[] { (162f, 392f), (802f, 392f) }, Markers());
        // After five seconds four markers are drawn, two per eye.
        Engine.Run(5);
        Assert.Equal(4, Count("Navtexture"));
    }

    /// <summary>
    /// Positions are rounded to whole pixels so that float error does not fail the comparison.
    /// </summary>
    static (float, float)[] Markers() => Engine.drawn.Where(d => d.text == "Navtexture")
        .Select(d => ((float)System.Math.Round(d.rect.x), (float)System.Math.Round(d.rect.y))).ToArray();

    [Fact]
    public void RadarPointFollowsTheCommentsExamples()
    {
        Load("GamePlay");
        // A point offset (30, 5, 40) from the camera maps to (410, 280) on the left radar and
        // (1050, 280) on the right.
        Vector3 eye = Camera.main.transform.position + new Vector3(30, 5, 40);
        Vector2 left = Find<NavigatorLeftEye>().ConvertToNavPosition(eye), right = Find<NavigatorRighteye>().ConvertToNavPosition(eye);
        Assert.Equal((410, 280), ((int)System.Math.Round(left.x), (int)System.Math.Round(left.y)));
        Assert.Equal((1050, 280), ((int)System.Math.Round(right.x), (int)System.Math.Round(right.y)));
    }
}
