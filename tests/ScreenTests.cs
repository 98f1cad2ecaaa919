/*
 * Moves between the game's screens with the bottom buttons, Escape and the photo button, and
 * checks fades, panel anchors, quitting, Android ad calls, layout on resized screens, the Windows
 * layout and the language config. State reads the screen number from MainGameScript; most checks
 * read a widget's alpha or anchors after a wait.
 */
using System;
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest
{
    static int State() { return Get<MainGameScript>("UI Root").V_state_sv; }

    [Fact]
    public void BottomButtonsEscapeAndThePhotoMoveBetweenScreens()
    {
        // The mini game is expected as state 2, with the piano bar shown, its panel anchored at 0
        // and the bottom bar hidden and moved to -100.
        Run("press PianoButton_2", "press PlayGame_1", "wait 1");
        Assert.Equal(2, State());
        Assert.Equal(1, Alpha("PianoBar"));
        Assert.Equal(0, Get<UIPanel>("DownerPanel3_6").topAnchor.absolute);
        Assert.Equal(0, Alpha("DownerBar"));
        Assert.Equal(-100, Get<UIPanel>("DownerPanel").topAnchor.absolute);
        Run("key Escape", "wait 1");
        Assert.Equal(0, State());
        Assert.Equal(1, Alpha("DownerBar"));
        Assert.Equal(0, Alpha("PianoBar"));
        // The photo plays Shutter from UI Root, shows the splash after 1.5 s, and 1 s later the
        // game is back at state 0.
        string photo = Run("press PhotoButton", "wait 1.5");
        Assert.Contains("UI Root: plays Shutter", photo);
        Assert.True(Alpha("Splash") > 0);
        Run("wait 1");
        Assert.Equal(0, State());
    }

    [Fact]
    public void ExitButtonFadesToBlackAndQuitsAndEscapeAtHomeLoadsSceneBack()
    {
        // Escape on the home screen is expected to reload level 1, not quit; ExitButton then fades
        // Black to 1 and calls Application.Quit.
        Assert.Contains("Loaded level 1", Run("wait 0.5", "key Escape", "wait 0.5"));
        Assert.Equal(0, Alpha("Black"));
        string quit = Run("press ExitButton", "wait 1");
        Assert.Contains("Application.Quit", quit);
        Assert.True(Engine.Quit);
        Assert.Equal(1, Alpha("Black"));
    }

    [Fact]
    public void BlackPanelFadesBackOnMinusOneAndPausesTheBackKey()
    {
        // Going to scene -1 fades Black back: it is expected between 0.7 and 0.9 after 0.2 s, at 0
        // after 0.7 s, and nothing quits.
        Get<BlackPanelScr>("BlackPanel").GoToScene(-1);
        Run("wait 0.2");
        Assert.InRange(Alpha("Black"), 0.7, 0.9);
        Run("wait 0.5");
        Assert.Equal(0, Alpha("Black"));
        Assert.False(Engine.Quit);
        Run("press XylophoneButton", "wait 1");
        // An Escape straight after another is ignored; after a 0.5 s wait it works again.
        Assert.Contains("BackB", Run("key Escape"));
        Assert.DoesNotContain("BackB", Run("key Escape"));
        Assert.Contains("BackB", Run("wait 0.5", "key Escape"));
    }

    [Fact]
    public void AdEventsReachTheAndroidLayer()
    {
        string log = Run("wait 0.1", "pause", "resume", "send UI Root ShowInterstitial", "wait 0.5", "key Escape", "wait 0.5");
        // Each event reaches the Android layer as a printed static call, class name, dot, method
        // name and ().
        foreach (string call in new[] { "applicationInactiveEvent", "pauseSceneEvent", "resumeSceneEvent", "showInterstitial", "newSceneEvent" })
            Assert.Contains("com.am.events.Event." + call + "()", log);
    }

    [Fact]
    public void MainColumnCentresOnWideScreensAndFillsNarrowOnes()
    {
        // At 1280 by 720 the column is centred, 275 each side of the middle, 550 wide; at 768 by
        // 1024 it fills the width from 0 to 1.
        Run("screen 1280 720");
        UIWidget column = Get<UIWidget>("MainColumn");
        Assert.Equal((0.5f, -275, 0.5f, 275), (column.leftAnchor.relative, column.leftAnchor.absolute, column.rightAnchor.relative, column.rightAnchor.absolute));
        Run("screen 768 1024");
        Assert.Equal((0f, 0, 1f, 0), (column.leftAnchor.relative, column.leftAnchor.absolute, column.rightAnchor.relative, column.rightAnchor.absolute));
    }

    [Fact]
    public void WindowsDropsThePhotoButtonAndStretchesItsNeighbours()
    {
        // The platform is set before the level is reloaded, so the new scene sees Windows; the
        // photo button is gone and its neighbours stretch to 0.25 and 0.75.
        Application.platform = RuntimePlatform.WindowsPlayer;
        Application.LoadLevel(1);
        Run("wait 0.1");
        Assert.Throws<ArgumentException>(() => Commands.Find("PhotoButton"));
        Assert.Equal(0.25f, Get<UIWidget>("PlayGame_1").leftAnchor.relative);
        Assert.Equal(0.75f, Get<UIWidget>("PianoButton_2").rightAnchor.relative);
    }

    [Fact]
    public void LanguageConfigGivesBothFilesAndFollowsLang()
    {
        // LANG is saved and restored in finally because the system language is read from it and
        // other tests share the process.
        string lang = Environment.GetEnvironmentVariable("LANG");
        try
        {
            // German is a language of the project's list, but this build has no file for it.
            foreach (string system in new[] { "ru_RU.UTF-8", "en_US.UTF-8", "de_DE.UTF-8" })
            {
                Environment.SetEnvironmentVariable("LANG", system);
                Scene.Open();
                Run("wait 0.1");
                TextAsset[] files = Get<Localization>("UI Root").languages;
                // Both files come back in EN, RU order whatever LANG says; German has no file, so
                // it falls back to EN like English.
                Assert.Equal(new[] { "EN", "RU" }, Array.ConvertAll(files, f => f.name));
                Assert.Contains("Русский", files[1].text);
                Assert.Equal(system.StartsWith("ru") ? "RU" : "EN", Localization.language);
            }
        }
        finally { Environment.SetEnvironmentVariable("LANG", lang); }
    }

    [Fact]
    public void ConfigDropsALanguageTheProjectLacks()
    {
        Run("wait 0.1");
        // The config lists DE and RU; DE is dropped with a log line, RU is kept and chosen, and
        // unlock stays false.
        string log = Capture(() => Commands.Find("UI Root").SendMessage("doParseBuildsConfig", "{\"build_params\":[{\"language\":[\"DE\",\"RU\"],\"payment\":\"free\",\"unlock\":false}]}"));
        Assert.Contains("Language DE is not avaliable for this project", log);
        Assert.Equal(new[] { "RU" }, Get<ConfigParserNGUI>("UI Root").build_languages);
        Assert.Equal("RU", Localization.language);
        Assert.False(Get<ConfigParserNGUI>("UI Root").unlock);
    }
}
