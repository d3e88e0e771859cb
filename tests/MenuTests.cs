/*
 * Tests cover the splash, main menu, story, guide and gun shop scenes, loaded through the shared
 * Play helpers. Buttons are found by their drawn style and clicked at their centre, then the test
 * checks the loaded scene name, the drawn textures and labels, the sounds played, or the Cash and
 * GUN values in PlayerPrefs. Timed moves are checked just before and just after their deadline.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void SplashShowsItsPictureThenTheMenuAfterTwoSeconds()
    {
        Load("Splash");
        // The splash picture fills 1280 by 800 from the origin.
        Assert.Equal((0f, 0f, 1280f, 800f), Rect("bg"));
        // At 1.9 seconds the splash is still up and by 2.1 the Main scene is loaded.
        Engine.Run(1.9f);
        Assert.Equal("Splash", Application.loadedLevelName);
        Engine.Run(0.2f);
        Assert.Equal("Main", Application.loadedLevelName);
    }

    static (float, float, float, float) Rect(string texture)
    {
        Rect r = At("texture", texture);
        return (r.x, r.y, r.width, r.height);
    }

    [Theory]
    [InlineData("Play_", "GunSelection")]
    [InlineData("HowToPlay_", "Guide")]
    public void MenuButtonsLoadTheirScenes(string button, string scene)
    {
        Load("Main");
        Press(button);
        Assert.Equal(scene, Application.loadedLevelName);
    }

    [Fact]
    public void StoryHidesTheMenuShowsItsPictureAndComesBack()
    {
        Load("Main");
        Press("Story_");
        // One frame is run so the drawn list reflects the story view and not the click frame.
        Engine.Frame();
        Assert.True(Drew("texture", "story"));
        Assert.False(Drew("button", "Play_"));
        Assert.False(Logged("error"));
        // After 2.1 seconds the menu buttons return and the story picture is gone.
        Engine.Run(2.1f);
        Assert.True(Drew("button", "Play_"));
        Assert.False(Drew("texture", "story"));
    }

    [Fact]
    public void GuideShowsAHintAndTheComboOnlyWithHintTwelve()
    {
        Load("Guide");
        GUIDE guide = Find<GUIDE>();
        // Hint 0 shows with the how-to-play picture, and combo_Tex appears only at index 12.
        Assert.True(Drew("texture", "HowToPlay") && Drew("texture", "Hint_Tex0"));
        Assert.False(Drew("texture", "combo_Tex"));
        guide.index = 12;
        Engine.Frame();
        Assert.True(Drew("texture", "Hint_Tex12") && Drew("texture", "combo_Tex"));
        guide.index = 13;
        Engine.Frame();
        // At index 13 a single texture is drawn, and the skip button sits at x 1050.
        Assert.Equal(1, Engine.drawn.Count(d => d.kind == "texture"));
        Assert.Equal(1050, At("button", "gui_Skip").x);
        Press("gui_Skip");
        Assert.Equal("Main", Application.loadedLevelName);
    }

    [Theory]
    [InlineData("Guide")]
    [InlineData("GunSelection")]
    public void EscapeGoesBackToTheMenu(string scene)
    {
        Load(scene);
        Engine.Key("escape");
        Assert.Equal("Main", Application.loadedLevelName);
    }

    [Fact]
    public void ShopBrowsesBuysEquipsAndUnselects()
    {
        PlayerPrefs.SetInt("Cash", 200);
        Load("GunSelection");
        Assert.Contains("Main_Music", Engine.played);
        // GUN0 starts at 2 and no left button is drawn on the first weapon.
        Assert.Equal(2, PlayerPrefs.GetInt("GUN0"));
        Assert.False(Drew("button", "left_"));
        Press("right_");
        // After two seconds the machine gun has slid to x -20 and the grenade launcher to 0.
        Engine.Run(2);
        Assert.Equal(-20, Named("MachineGun").transform.position.x, 3);
        Assert.Equal(0, Named("GrenadeLauncher").transform.position.x, 3);
        Assert.True(Drew("label", "\"WEAPON: GrenadeLauncher\"") && Drew("label", "\"BUY FOR: $150\"") && Drew("label", "\"200\""));
        // Buying at $150 from 200 leaves 50, sets GUN1 to 1 and plays buy_sound.
        Press("Buy_");
        Assert.Equal(50, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(1, PlayerPrefs.GetInt("GUN1"));
        Assert.Contains("buy_sound", Engine.played);
        // Equip sets GUN1 to 2 while GUN0 stays 2, and selected_ puts GUN1 back to 1.
        Press("Equip_");
        Assert.Equal(2, PlayerPrefs.GetInt("GUN1"));
        Assert.Equal(2, PlayerPrefs.GetInt("GUN0"));
        Press("selected_");
        Assert.Equal(1, PlayerPrefs.GetInt("GUN1"));
        Press("left_");
        Engine.Run(2);
        Assert.Equal(20, Named("GrenadeLauncher").transform.position.x, 3);
        Assert.Equal(0, Named("MachineGun").transform.position.x, 3);
    }

    [Fact]
    public void BuyWithTooLittleCashChangesNothing()
    {
        // One short of the price, Buy changes neither cash nor GUN1 and plays no sound.
        PlayerPrefs.SetInt("Cash", 149);
        Load("GunSelection");
        Press("right_");
        Press("Buy_");
        Assert.Equal(149, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(0, PlayerPrefs.GetInt("GUN1"));
        Assert.DoesNotContain("buy_sound", Engine.played);
    }

    [Fact]
    public void PlayHidesTheBannerShowsLoadingAndStartsTheLevelAfterASecond()
    {
        Load("GunSelection");
        Press("Play_");
        Assert.False(Find<AdMobBanner>().shown);
        // Until one second passes only the bg texture is drawn, and by 1.1 seconds GamePlay is
        // loaded.
        Engine.Run(0.9f);
        Assert.Equal(new[] { "bg" }, Engine.drawn.ConvertAll(d => d.text));
        Engine.Run(0.2f);
        Assert.Equal("GamePlay", Application.loadedLevelName);
    }
}
