/*
 * Loads the menu scene and drives MainMenu as its buttons would, calling public methods and
 * pressing keys between frames. It then reads the results from active flags, level buttons, saved
 * preferences, the static mode fields and the ads counters. Helpers turn the canvases, the level
 * buttons and the challenge tabs into short strings, so each assertion compares one line of state.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void StartShowsTheMainCanvasAndHidesTheLocksOfWhatWasBought()
    {
        PlayerPrefs.SetInt("desert", 1);
        PlayerPrefs.SetInt("trial", 1);
        // A saved challenge progress of n leaves the first n + 1 level buttons pressable, capped
        // at five: 2 gives 11100 here, and below 1 gives 11000, 3 gives 11110 and 9 gives 11111.
        PlayerPrefs.SetInt("DC", 2);
        Load("menu");
        var menu = Find<MainMenu>();

        Assert.True(menu.canvasMain.activeSelf);
        Assert.False(menu.canvasCars.activeSelf || menu.canvasModes.activeSelf || menu.canvasStages.activeSelf);
        Assert.False(Named("Loading").activeSelf);
        Assert.False(menu.desert.activeSelf);
        Assert.True(menu.snow.activeSelf && menu.city.activeSelf);
        Assert.False(menu.TimeTrialLock.activeSelf);
        Assert.True(menu.freerideLock.activeSelf);
        Assert.Equal("11100", Levels(menu));
        Assert.True(AdsManager.Instance.bannerShown);
        Assert.Equal("DistsCh", MainMenu.modes);

        // After the menu is loaded again, exactly one interstitial has been counted.
        Load("menu");
        Assert.Equal(1, AdsManager.Instance.interstitials);
    }

    static string Canvases(MainMenu menu)
    {
        var canvases = new[] { menu.canvasMain, menu.canvasCars, menu.canvasModes, menu.canvasStages };
        // Names of the active canvases joined by spaces; each screen switch should leave exactly
        // one.
        return string.Join(" ", canvases.Where(canvas => canvas.activeSelf).Select(canvas => canvas.name));
    }

    [Fact]
    public void ScreensSwitchTheCanvasesAndBackLeavesTheStagesForTheModes()
    {
        Load("menu");
        var menu = Find<MainMenu>();
        // back on the main canvas keeps the main canvas; back from the stages returns to the modes
        // canvas.
        menu.back();
        Assert.Equal("canvasMain", Canvases(menu));
        menu.cars();
        Assert.Equal("canvasCars", Canvases(menu));
        menu.ModesChallenges();
        Assert.Equal("canvasModes", Canvases(menu));
        // Opening the modes canvas hides the banner that the menu's Start showed.
        Assert.False(AdsManager.Instance.bannerShown);
        menu._endless1();
        Assert.Equal("canvasStages", Canvases(menu));
        menu.back();
        Assert.Equal("canvasModes", Canvases(menu));
        menu.stages();
        menu.Main();
        Assert.Equal("canvasMain", Canvases(menu));
        menu.Modes();
        Assert.Equal("canvasModes", Canvases(menu));
    }

    static string Levels(MainMenu menu)
    {
        // One digit per level button in array order, 1 when it is interactable.
        return string.Concat(menu.levels.Select(level => level.interactable ? "1" : "0"));
    }

    /// <summary>Each challenge tab, in the order points, distance, speed, near miss: "on" when its
    /// button shows the chosen sprite and its panel is shown, "off" when neither.</summary>
    static string Tabs(MainMenu menu)
    {
        var tabs = new[]
        {
            (menu.pointsBtn, menu.pointsSp, menu.PointsChlngPanel),
            (menu.distsBtn, menu.distsSp, menu.disChlngPanel),
            (menu.speedsBtn, menu.speedsSp, menu.SpeedChlngPanel),
            (menu.nearMissBtn, menu.nearMissSp, menu.NearMissChlngPanel)
        };
        // Any other mix, such as the chosen sprite with a hidden panel, reads mixed, so a
        // half-switched tab fails the comparison.
        return string.Join(" ", tabs.Select(tab =>
            tab.Item1.image.sprite == tab.Item2[1] && tab.Item3.activeSelf ? "on" :
            tab.Item1.image.sprite == tab.Item2[0] && !tab.Item3.activeSelf ? "off" : "mixed"));
    }

    [Fact]
    public void ComingBackFromARunReopensTheSavedChallengeTab()
    {
        // GUI1.next and a saved mode of NMsCh make Start reopen the modes canvas at the near-miss
        // tab, with levels from NC.
        GUI1.next = true;
        MainMenu.modes = "NMsCh";
        PlayerPrefs.SetInt("NC", 1);
        Load("menu");
        var menu = Find<MainMenu>();

        Assert.Equal("canvasModes", Canvases(menu));
        Assert.True(menu.challegesModePanel.activeSelf);
        Assert.Equal("off off off on", Tabs(menu));
        Assert.Equal("11000", Levels(menu));
        Assert.Equal("NMsCh", MainMenu.modes);
    }

    [Fact]
    public void ChallengeTabsEnableTheirLevelsAndShowTheirPanel()
    {
        PlayerPrefs.SetInt("PC", 9);
        PlayerPrefs.SetInt("SC", 3);
        Load("menu");
        var menu = Find<MainMenu>();

        menu.challenges();
        Assert.True(menu.challegesModePanel.activeSelf);
        Assert.False(AdsManager.Instance.bannerShown);
        menu.PointsChallenges();
        Assert.Equal(("PointsCh", "on off off off", "11111"), (MainMenu.modes, Tabs(menu), Levels(menu)));
        menu.SpeedChallenges();
        // Each tab switch recomputes the levels from that tab's own saved progress: SC 3 enables
        // four, while near miss and distance have nothing saved here and enable one.
        Assert.Equal(("speedsCh", "off off on off", "11110"), (MainMenu.modes, Tabs(menu), Levels(menu)));
        menu.NearMissChallenges();
        Assert.Equal(("NMsCh", "off off off on", "10000"), (MainMenu.modes, Tabs(menu), Levels(menu)));
        menu.DistChallenges();
        Assert.Equal(("DistsCh", "off on off off", "10000"), (MainMenu.modes, Tabs(menu), Levels(menu)));
        menu.challengesBack();
        Assert.False(menu.challegesModePanel.activeSelf);
        Assert.True(AdsManager.Instance.bannerShown);
    }

    [Fact]
    public void ChoosingALevelOrAModeSetsItAndOpensTheStages()
    {
        Load("menu");
        var menu = Find<MainMenu>();
        menu.selectLevelNo(3);
        Assert.Equal(3, MainMenu.LevelNo);
        Assert.Equal("canvasStages", Canvases(menu));
        // The expected mode strings are exactly as written; only the first keeps its leading
        // underscore.
        var modes = new (Action, string)[]
        {
            (menu._endless1, "_endless1"), (menu._endless2, "endless2"), (menu._TimeTrial, "TimeTrial"), (menu._freeRide, "freeRide")
        };
        foreach (var (button, mode) in modes)
        {
            // Modes runs first each time, so the switch to canvasStages must come from the button
            // under test.
            menu.Modes();
            button();
            Assert.Equal((mode, "canvasStages"), (MainMenu.modes, Canvases(menu)));
        }
    }

    /// <summary>Mode, stage and car purchases, each refused one coin short.</summary>
    [Theory]
    [InlineData("MainMenu", "freerideUnLock", 100000, "free", "freerideLock")]
    [InlineData("MainMenu", "TimetrialUnLock", 100000, "trial", "TimeTrialLock")]
    [InlineData("MainMenu", "DesertUnlock", 50000, "desert", "desertLock")]
    [InlineData("MainMenu", "SnowUnlock", 100000, "snow", "snowLock")]
    [InlineData("MainMenu", "CityUnlock", 500000, "city", "cityLock")]
    [InlineData("Garage", "car1", 10000, "car1", "price1")]
    [InlineData("Garage", "car2", 50000, "car2", "price2")]
    [InlineData("Garage", "car3", 100000, "car3", "price3")]
    [InlineData("Garage", "car4", 150000, "car4", "price4")]
    [InlineData("Garage", "car5", 200000, "car5", "price5")]
    [InlineData("Garage", "car6", 250000, "car6", "price6")]
    [InlineData("Garage", "car7", 300000, "car7", "price7")]
    [InlineData("Garage", "car8", 350000, "car8", "price8")]
    [InlineData("Garage", "car9", 400000, "car9", "price9")]
    public void BuyingTakesThePriceOnlyWhenTheCoinsCoverIt(string script, string button, int price, string key, string tag)
    {
        Load("menu");
        // The seller is found by its type name, the same way the example host finds a button's
        // script.
        var seller = Engine.scene.Select(obj => obj.GetComponent(script)).First(found => found != null);
        var tagShown = Named(tag);
        // The lock or price tag is shown first, so that hiding it can be seen.
        tagShown.SetActive(true);

        // One coin short: the coins stay, the bought flag stays 0 and the tag stays shown.
        PlayerPrefs.SetInt("coins", price - 1);
        seller.GetType().GetMethod(button).Invoke(seller, null);
        Assert.Equal((price - 1, 0, true), (PlayerPrefs.GetInt("coins"), PlayerPrefs.GetInt(key), tagShown.activeSelf));

        // With price + 7 the purchase goes through and 7 coins are left, for example 10007 for
        // car1 gives 7.
        PlayerPrefs.SetInt("coins", price + 7);
        seller.GetType().GetMethod(button).Invoke(seller, null);
        Assert.Equal((7, 1, false), (PlayerPrefs.GetInt("coins"), PlayerPrefs.GetInt(key), tagShown.activeSelf));
    }

    [Theory]
    [InlineData("Suburb", "suburb")]
    [InlineData("Desert", "Desert")]
    [InlineData("Snow", "Snow")]
    [InlineData("City", "City")]
    public void StageButtonsShowTheLoadingOverlayAndLoadTheirScene(string button, string scene)
    {
        Load("menu");
        var menu = Find<MainMenu>();
        var loading = Named("Loading");
        // Method names are capitalised, but Suburb loads the scene named suburb, as the data rows
        // pair them.
        typeof(MainMenu).GetMethod(button).Invoke(menu, null);

        Assert.True(loading.activeSelf);
        Assert.False(AdsManager.Instance.bannerShown);
        // Two interstitials are counted after one menu load and the stage press.
        Assert.Equal(2, AdsManager.Instance.interstitials);
        Assert.Equal(scene, Engine.sceneName);
        Assert.NotNull(Find<PlayerMovement1>());
    }

    [Fact]
    public void EscapeOnTheMainCanvasTogglesTheQuitPanel()
    {
        Load("menu");
        var menu = Find<MainMenu>();
        // A pressed key lasts one frame, because Engine.Frame clears keys at its end, so each
        // Escape toggles once.
        Input.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.True(menu.quitpanel.activeSelf);
        Assert.Equal(1, AdsManager.Instance.levelQuits);
        Input.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.False(menu.quitpanel.activeSelf);

        Input.Press(KeyCode.Escape);
        Engine.Frame();
        // quitNo closes the panel that the third Escape opened.
        menu.quitNo();
        Assert.False(menu.quitpanel.activeSelf);
        // On the cars canvas Escape does not open the quit panel; back on the main canvas it does.
        menu.cars();
        Input.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.False(menu.quitpanel.activeSelf);
        menu.Main();
        Input.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.True(menu.quitpanel.activeSelf);

        menu.quitYes();
        // quitYes reaches Application.Quit, which sets Engine.quit.
        Assert.True(Engine.quit);
    }

    [Fact]
    public void LinksOpenTheirAddressAndOurAppsToggles()
    {
        Load("menu");
        var menu = Find<MainMenu>();
        // Application.OpenURL only prints open and the address, so the captured output holds one
        // line per link.
        var printed = Printed(() =>
        {
            menu.link();
            menu.mylink();
            menu.ourGames("https://example.com/games");
        });
        var opened = printed.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(3, opened.Length);
        Assert.All(opened, line => Assert.StartsWith("open https://", line));
        Assert.Equal("open https://example.com/games", opened[2]);

        menu.ourAppsBtnFun();
        Assert.True(menu.ourAppsPanel.activeSelf);
        // The first toggle shows the panel with the down sprite; the second hides it and shows up.
        Assert.Same(menu.down, menu.ourAppsBtn.image.sprite);
        menu.ourAppsBtnFun();
        Assert.False(menu.ourAppsPanel.activeSelf);
        Assert.Same(menu.up, menu.ourAppsBtn.image.sprite);
    }

    [Fact]
    public void EveryFrameShowsTheCoinsAndTheRewardedVideoButtonWhileAVideoIsReady()
    {
        Load("menu");
        var menu = Find<MainMenu>();
        PlayerPrefs.SetInt("coins", 1234);
        // A frame runs after SetInt so the menu's per-frame update can copy the coins into both
        // labels as 1234 $.
        Engine.Frame();
        Assert.All(menu._coins, label => Assert.Equal("1234 $", label.text));
        Assert.False(menu.rewardedVideoBtn.activeSelf);

        // The button follows isRewardeVideoReady on every frame, turning on and off with
        // videoReady.
        AdsManager.Instance.videoReady = true;
        Engine.Frame();
        Assert.True(menu.rewardedVideoBtn.activeSelf);
        AdsManager.Instance.videoReady = false;
        Engine.Frame();
        Assert.False(menu.rewardedVideoBtn.activeSelf);

        menu.rewardedVideoClick();
        Assert.Equal(1, AdsManager.Instance.rewardedVideos);
    }
}
