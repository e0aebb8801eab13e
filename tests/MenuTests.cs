/*
 * Drives the main menu through scripted taps and frame steps and checks what each control writes
 * to PlayerPrefs, shows, hides or loads. Each test begins with Start, seeded with pairs of saved
 * preference keys and values; Run then takes commands of the form "tap Type.Method arg" or "frames
 * n". Assertions read the scene back through Obj, Active, TextOf and the Menu helper. Some tests
 * read Run's returned text output, such as sound calls and opened URLs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Game
{
    /// <summary>
    /// Looked up on each access, so it follows whichever Menu the latest Start produced.
    /// </summary>
    static Menu Menu => Find<Menu>();
    /// <summary>
    /// One flag per car, in the order of Selection.Cars, telling whether that car's Rotation
    /// component is enabled; the carousel tests expect exactly one true.
    /// </summary>
    static bool[] Spinning() => Obj("CarSelection").GetComponent<Selection>().Cars.Select(c => c.GetComponent<Rotation>().enabled).ToArray();

    [Fact]
    public void SavedChoicesAreRestored()
    {
        // Set to zero first so the final check shows the menu puts the time scale back to 1 on
        // start.
        Time.timeScale = 0;
        // Controller 1 must bring up the second layout, Low 1 must put every camera on VertexLit,
        // and BuyCar1 must unlock only the first buy slot while BuyCar[1] stays visible.
        Start(("Controller", 1), ("Low", 1), ("Sound", "off"), ("BuyCar1", 1), ("BuyMap1", 1));
        Assert.True(Active("Controller2") || Menu.Controller2.activeSelf);
        Assert.False(Menu.Controller1.activeSelf);
        Assert.All(Object.FindObjectsOfType<Camera>(), c => Assert.Equal(RenderingPath.VertexLit, c.renderingPath));
        Assert.False(Menu.SoundSourse.GetComponent<AudioSource>().enabled);
        Assert.Equal("SoundOff", Menu.SoundButton.GetComponent<Image>().sprite.name);
        Assert.True(Menu.SelCar[0].activeSelf && !Menu.BuyCar[0].activeSelf && Menu.BuyCar[1].activeSelf);
        Assert.True(Menu.SelMap[0].activeSelf && !Menu.BuyMap[0].activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CarAndMapChoiceLoadsTheMapWithTheChosenCar()
    {
        Start();
        Run("tap Menu.ClickStart", "frames 1", "tap Selection.Click 1", "frames 1");
        Assert.True(Active("SelectCar") && Active("Convas") && !Active("StartGame"));
        var rig = Obj("CarSelection").transform.position;
        // Only a range is checked, one frame after stepping to the next car.
        Assert.InRange(rig.x, 0.1f, 9.9f);
        // One step right from index 0 leaves only car 1 spinning.
        Assert.Equal(new[] { false, true, false, false, false, false, false, false }, Spinning());
        Run("tap Menu.ClickSelect");
        Assert.Equal(1, PlayerPrefs.GetInt("Car"));
        Assert.True(Active("SelectMap") && !Active("SelectCar"));
        Run("tap Menu.ClickBack");
        Assert.True(Active("SelectCar") && !Active("SelectMap"));
        Run("tap Menu.ClickBack");
        Assert.True(Active("StartGame") && !Active("SelectCar") && !Active("Convas"));
        // Car index 1 and map index 1 are chosen; the assertions pair map index 1 with the scene
        // named Map2.
        Run("tap Menu.ClickStart", "frames 1", "tap Selection.Click 1", "tap Menu.ClickSelect", "frames 1", "tap Selection.Click 1", "tap Menu.ClickSelect");
        Assert.Equal("Map2", SceneManager.GetActiveScene().name);
        Assert.NotNull(Obj("Car1"));
        // The chosen car appears under its own name, with no copy named Car1(Clone) beside it.
        Assert.Null(Obj("Car1(Clone)"));
    }

    [Fact]
    public void CarouselWrapsAtBothEndsAndSpinsOnlyTheChosenCar()
    {
        Start();
        // A step right then left returns to index 0.
        Run("tap Menu.ClickStart", "frames 1", "tap Selection.Click 1", "frames 1", "tap Selection.Click -1", "frames 1");
        Assert.Equal(new[] { true, false, false, false, false, false, false, false }, Spinning());
        Run("tap Selection.Click -1", "frames 1");
        // One more step left from 0 wraps to the last of the eight cars, index 7; a step right
        // from 7 wraps back to 0.
        Assert.Equal(7, Find<Selection>().k);
        Assert.Equal(new[] { false, false, false, false, false, false, false, true }, Spinning());
        Run("tap Selection.Click 1");
        Assert.Equal(0, Find<Selection>().k);
    }

    [Fact]
    public void BuyingACarAtItsLevelPrice()
    {
        // Car index 1 at experience 3000: 1999 coins is refused, 2500 leaves 500, so the price is
        // 2000.
        Start(("Coins", 1999), ("Experience", 3000));
        Run("tap Menu.ClickStart", "frames 1", "tap Selection.Click 1", "tap Menu.Buy");
        Assert.Equal(1999, PlayerPrefs.GetInt("Coins"));
        Assert.True(Menu.BuyCar[0].activeSelf);
        // Written straight to PlayerPrefs; the frame step lets the menu see the new balance before
        // the second tap.
        PlayerPrefs.SetInt("Coins", 2500);
        Run("frames 1", "tap Menu.Buy");
        // 2500 minus the price of 2000.
        Assert.Equal(500, PlayerPrefs.GetInt("Coins"));
        Assert.True(!Menu.BuyCar[0].activeSelf && Menu.SelCar[0].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("BuyCar1"));
    }

    [Fact]
    public void BuyingACarBelowItsLevelTakesTheHigherPriceAndDropsThePlaceholder()
    {
        Start(("Coins", 109999), ("Experience", 12999));
        // Four steps right reach car index 4, which the assertions pair with BuyCar[3] and the
        // BuyCar4 key; 109999 coins is refused at experience 12999.
        Run("tap Menu.ClickStart", "frames 1", "tap Selection.Click 1", "tap Selection.Click 1", "tap Selection.Click 1", "tap Selection.Click 1", "tap Menu.Buy", "frames 1");
        Assert.Equal(109999, PlayerPrefs.GetInt("Coins"));
        Assert.NotNull(Obj("UnknowCar1"));
        PlayerPrefs.SetInt("Coins", 110000);
        Run("frames 1", "tap Menu.Buy", "frames 1");
        // The price here is 110000, so the whole balance is spent and the UnknowCar1 object is
        // removed.
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
        Assert.Null(Obj("UnknowCar1"));
        Assert.True(Menu.SelCar[3].activeSelf && !Menu.BuyCar[3].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("BuyCar4"));
    }

    [Fact]
    public void BuyingAMapAtItsLevelPriceAndNotMapZero()
    {
        Start(("Coins", 7000), ("Experience", 5000));
        // Buying at map index 0 leaves the 7000 coins untouched.
        Run("tap Menu.ClickStart", "tap Menu.ClickSelect", "tap Menu.BuyMaps", "frames 1");
        Assert.Equal(7000, PlayerPrefs.GetInt("Coins"));
        // Map index 1 costs exactly 7000 at experience 5000 and is saved as BuyMap1.
        Run("tap Selection.Click 1", "tap Menu.BuyMaps");
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
        Assert.True(!Menu.BuyMap[0].activeSelf && Menu.SelMap[0].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("BuyMap1"));
    }

    [Fact]
    public void BuyingAMapBelowItsLevelTakesTheHigherPrice()
    {
        Start(("Coins", 69999), ("Experience", 8999));
        // Map index 2 at experience 8999: 69999 is refused and 70000 is taken whole, saved as
        // BuyMap2.
        Run("tap Menu.ClickStart", "tap Menu.ClickSelect", "frames 1", "tap Selection.Click 1", "tap Selection.Click 1", "tap Menu.BuyMaps");
        Assert.Equal(69999, PlayerPrefs.GetInt("Coins"));
        PlayerPrefs.SetInt("Coins", 70000);
        Run("frames 1", "tap Menu.BuyMaps");
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("BuyMap2"));
    }

    [Fact]
    public void CoinsShowTheSavedTotalAndCoinsOffWipesIt()
    {
        Start(("Coins", 123));
        Assert.Equal("123", TextOf("Coins"));
        // Two frames are allowed before checking both the stored total and the label.
        Find<Coins>().CoinsOff = true;
        Run("frames 2");
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("0", TextOf("Coins"));
    }

    [Fact]
    public void SettingsPanelOpensAndClosesAndBackClosesItFirst()
    {
        Start();
        // Reads the Exit flag of the settings Animator; true means the close animation has been
        // requested.
        var exit = (System.Func<bool>)(() => Menu.Setting.GetComponent<Animator>().GetBool("Exit"));
        Run("tap Menu.SettingOpen");
        Assert.True(Active("Setting") && !exit());
        Run("tap Menu.SettingExit");
        Assert.True(exit());
        // With settings open over car selection, Back only sets Exit, and SelectCar stays active.
        Run("tap Menu.ClickStart", "tap Menu.SettingOpen", "tap Menu.ClickBack");
        Assert.True(exit() && Active("SelectCar"));
    }

    [Fact]
    public void CoinShopPanelOpensAndCloses()
    {
        Start();
        Run("tap Menu.BuyOpen");
        Assert.True(Active("BuyCoins") && !Obj("BuyCoins").GetComponent<Animator>().GetBool("Exit"));
        Run("tap Menu.BuyExit");
        Assert.True(Obj("BuyCoins").GetComponent<Animator>().GetBool("Exit"));
    }

    [Fact]
    public void QualityZeroIsLowAndVertexLitOthersUsePlayerSettings()
    {
        Start();
        Run("tap Menu.QualitySet 0");
        // The stored QualitySet is the tapped index plus one: 0 stores 1 and sets Low to 1.
        Assert.Equal((1, 1, 0), (PlayerPrefs.GetInt("QualitySet"), PlayerPrefs.GetInt("Low"), QualitySettings.GetQualityLevel()));
        Assert.Equal(RenderingPath.VertexLit, Find<Camera>().renderingPath);
        Run("tap Menu.QualitySet 2");
        // Index 2 stores 3, clears Low and switches the cameras back to UsePlayerSettings.
        Assert.Equal((3, 0, 2), (PlayerPrefs.GetInt("QualitySet"), PlayerPrefs.GetInt("Low"), QualitySettings.GetQualityLevel()));
        Assert.Equal(RenderingPath.UsePlayerSettings, Find<Camera>().renderingPath);
        Run("tap Menu.ClickStart", "tap Menu.ClickSelect", "tap Menu.ClickSelect");
        // Level 5 is forced in the map so the in-game Option tap must change it, not find it
        // already at 0.
        QualitySettings.SetQualityLevel(5, true);
        Run("frames 1", "tap Option.QualitySet 0");
        Assert.All(Object.FindObjectsOfType<Camera>(), c => Assert.Equal(RenderingPath.VertexLit, c.renderingPath));
        // After a restart the quality level stays at 0 as chosen in game.
        Run("tap GameOver.Restart", "frames 1");
        Assert.Equal(0, QualitySettings.GetQualityLevel());
    }

    [Fact]
    public void SoundTogglesThePrefMusicAndSpriteAndMutesClicks()
    {
        Start();
        Run("tap Menu.Sound");
        Assert.Equal("off", PlayerPrefs.GetString("Sound"));
        Assert.False(Menu.SoundSourse.GetComponent<AudioSource>().enabled);
        Assert.Equal("SoundOff", Menu.SoundButton.GetComponent<Image>().sprite.name);
        // With sound off, the click is still played, but at volume 0.
        Assert.Contains("PlayClipAtPoint Click volume 0", Run("tap Menu.ClickStart"));
        Run("tap Menu.Sound");
        Assert.Equal("on", PlayerPrefs.GetString("Sound"));
        Assert.True(Menu.SoundSourse.GetComponent<AudioSource>().enabled);
        // The same toggle is reached in game through Option, which also updates the Music source
        // and its own sprite.
        Run("tap Menu.ClickSelect", "tap Menu.ClickSelect", "frames 1", "tap Option.Sound");
        Assert.Equal("off", PlayerPrefs.GetString("Sound"));
        Assert.False(Obj("Music").GetComponent<AudioSource>().enabled);
        Assert.Equal("SoundOff", Find<Option>().SoundButton.GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void ControlsToggleTheLayoutsAndSaveIt()
    {
        Start();
        // The argument is the tapped button; 0 shows Controller2 and saves 1, 1 shows Controller1
        // and saves 0.
        Run("tap Menu.Controller 0");
        Assert.True(!Menu.Controller1.activeSelf && Menu.Controller2.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Controller"));
        Run("tap Menu.Controller 1");
        Assert.True(Menu.Controller1.activeSelf && !Menu.Controller2.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Controller"));
        // About a hundred frames in the map leave the LeftHint image partly faded.
        Run("tap Menu.ClickStart", "tap Menu.ClickSelect", "tap Menu.ClickSelect", "frames 105");
        Assert.True(Obj("LeftHint").GetComponent<Image>().color.a < 1);
        Run("tap Option.Controller 0", "frames 1");
        Assert.Equal(1, PlayerPrefs.GetInt("Controller"));
        Assert.True(Active("Controller2") && !Active("Controller1"));
    }

    [Fact]
    public void InfoScreenToggles()
    {
        Start();
        Run("tap Menu.Info");
        Assert.True(Active("InfoScreen") && !Active("Game"));
        Run("tap Menu.Info");
        Assert.True(!Active("InfoScreen") && Active("Game"));
    }

    [Fact]
    public void LinksOpenTheirPages()
    {
        Start(("Rate", 2));
        var output = Run("tap Menu.VK", "tap Menu.YT", "tap Rate_Us.Ok");
        // Counts output lines that open an https address, one for each of the three taps.
        Assert.Equal(3, output.Split('\n').Count(l => l.StartsWith("OpenURL https://")));
    }

    [Fact]
    public void RatePromptShowsFromTheThirdStartUntilOkOrCansel()
    {
        Start();
        Start();
        Assert.False(Active("RateUs"));
        // The prompt stays hidden on the first two starts and appears on the third.
        Start();
        Assert.True(Active("RateUs"));
        Run("tap Rate_Us.Cansel");
        Assert.False(Active("RateUs"));
        // Cansel keeps the prompt hidden on later starts.
        Start();
        Assert.False(Active("RateUs"));
    }

    [Fact]
    public void RatePromptCountsAgainFromZeroAfterLater()
    {
        // Rate 2 with Later resets the count, so two more starts stay quiet and the third shows
        // the prompt again.
        Start(("Rate", 2));
        Run("tap Rate_Us.Later");
        Start();
        Start();
        Assert.False(Active("RateUs"));
        Start();
        Assert.True(Active("RateUs"));
    }
}
