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
        Assert.Equal(new[] { true, true, true, false, false }, menu.levels.Select(level => level.interactable));
        Assert.True(AdsManager.Instance.bannerShown);
        Assert.Equal("DistsCh", MainMenu.modes);

        Load("menu");
        Assert.Equal(1, AdsManager.Instance.interstitials);
    }

    static string Canvases(MainMenu menu)
    {
        var canvases = new[] { menu.canvasMain, menu.canvasCars, menu.canvasModes, menu.canvasStages };
        return string.Join(" ", canvases.Where(canvas => canvas.activeSelf).Select(canvas => canvas.name));
    }

    [Fact]
    public void ScreensSwitchTheCanvasesAndBackLeavesTheStagesForTheModes()
    {
        Load("menu");
        var menu = Find<MainMenu>();
        menu.back();
        Assert.Equal("canvasMain", Canvases(menu));
        menu.cars();
        Assert.Equal("canvasCars", Canvases(menu));
        menu.ModesChallenges();
        Assert.Equal("canvasModes", Canvases(menu));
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
}
