/*
 * Checks what the game keeps in PlayerPrefs across a reopened scene, the hat choice and the volume
 * slider, and how the slider system clamps and maps its values. Hat returns the name of the shown
 * hat texture, or null when no hat is shown.
 */
using UnityEngine;
using Xunit;

public class SavesTests : GameTest
{
    static string Hat() { return Get<UITexture>("Hat").mainTexture?.name; }

    [Fact]
    public void CostumesCycleTheCatReactsAndTheChoiceIsKept()
    {
        Assert.Contains("Cat_head: plays Purr (1.20 s)", Run("press HatButton"));
        Assert.Null(Get<AudioSource>("Cat_head").clip);
        Assert.Equal("Hat_red", Hat());
        // The Hat key stores 10 for red, 9 for no hat and 11 for blue; presses four and five reach
        // 11, so the reopened scene shows blue.
        Assert.Equal(10, PlayerPrefs.GetInt("Hat"));
        Run("press HatButton");
        Assert.Equal("Hat_blue", Hat());
        Assert.Equal(125, Commands.Find("Hat").transform.localPosition.y);
        Run("press HatButton");
        Assert.Null(Hat());
        Assert.Equal(9, PlayerPrefs.GetInt("Hat"));
        Run("press HatButton", "press HatButton");
        Assert.Equal(11, PlayerPrefs.GetInt("Hat"));
        Scene.Open();
        Run("wait 0.1");
        Assert.Equal("Hat_blue", Hat());
    }

    [Fact]
    public void SliderDragStaysWithinMinAndMaxAndIsKept()
    {
        Run("wait 0.1");
        SliderSystem_Main system = Get<SliderSystem_Main>("SliderSystem_Main");
        Assert.Equal(80, system.V_value[0], 3);
        Run("drag VolumeSlider 20");
        // A drag of 20 moves the volume from 80 to 90, half a point per unit; 500 stops at 100,
        // and -100 brings it to 50, read back after reopening as a slider value of 0.5.
        Assert.Equal(90, PlayerPrefs.GetFloat("Volume"), 3);
        Run("drag VolumeSlider 500");
        Assert.Equal(100, system.V_value[0], 3);
        Run("drag VolumeSlider -100");
        Scene.Open();
        Run("wait 0.1");
        Assert.Equal(0.5f, Get<SliderMainScript>("VolumeSlider").Value, 3);
        Assert.Equal(50, Get<SliderSystem_Main>("SliderSystem_Main").V_value[0], 3);
    }

    [Fact]
    public void SliderSystemClampsAndSavesTheMappedValue()
    {
        SliderSystem_Main system = Get<SliderSystem_Main>("SliderSystem_Main");
        // A parameter of 1.5 is clamped to 1 and saved as 100; a stored 25 reads back as 0.25, so
        // the saved value is the parameter times 100.
        system.SetPar(0, 1.5f);
        Assert.Equal(1, system.V_par[0]);
        Assert.Equal(100, PlayerPrefs.GetFloat("Volume"));
        system.SetPar(0, -1);
        Assert.Equal(0, system.V_value[0]);
        PlayerPrefs.SetFloat("Volume", 25);
        Assert.Equal(0.25f, system.AwakePar(0), 3);
    }
}
