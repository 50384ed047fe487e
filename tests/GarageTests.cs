/*
 * Drives the menu scene's Garage through saved preferences and its next and Prev calls, checking
 * which car and price tag stay shown, the saved current car, the price and the two arrow buttons
 * at each end.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GarageTests : SceneTest
{
    static string Shown(Garage garage)
    {
        // Names of the active car and price objects, cars first, joined by spaces.
        return string.Join(" ", garage.cars.Concat(garage.price).Where(obj => obj.activeSelf).Select(obj => obj.name));
    }

    [Fact]
    public void TheGarageShowsTheSavedCarAndStepsWithinItsCars()
    {
        PlayerPrefs.SetInt("currentcar", 8);
        PlayerPrefs.SetInt("car7", 1);
        Load("menu");
        var garage = Find<Garage>();
        Assert.Equal("car8 price8", Shown(garage));
        Assert.Equal(350000, garage.carPrice);
        Assert.False(garage._prevButn.activeSelf || garage._nextButn.activeSelf);

        garage.next();
        garage.next();
        Engine.Frame();
        // From car 8, two next calls stop at car 9; there _nextButn is active and _prevButn
        // hidden, and the reverse holds at car 0.
        Assert.Equal(("car9 price9", 9, 400000), (Shown(garage), PlayerPrefs.GetInt("currentcar"), garage.carPrice));
        Assert.True(garage._nextButn.activeSelf);
        Assert.False(garage._prevButn.activeSelf);

        garage.Prev();
        garage.Prev();
        // car7 was saved as bought, so its price tag is hidden.
        Assert.Equal(("car7", 7), (Shown(garage), PlayerPrefs.GetInt("currentcar")));
        for (int n = 0; n < 9; n++)
        {
            garage.Prev();
        }
        Engine.Frame();
        Assert.Equal(("car0 price0", 0), (Shown(garage), PlayerPrefs.GetInt("currentcar")));
        Assert.True(garage._prevButn.activeSelf);
        Assert.False(garage._nextButn.activeSelf);

        var turned = garage.transform.eulerAngles.y;
        Engine.Frame();
        // Each frame turns the garage by 0.5 about y.
        Assert.Equal(turned + 0.5f, garage.transform.eulerAngles.y);
    }

    [Fact]
    public void StartGameLoadsTheSimpleCarScene()
    {
        Load("menu");
        Find<Garage>().StartGame();
        Assert.Equal("s_2", Engine.sceneName);
        Assert.NotNull(Find<PlayerMovement>());
    }
}
