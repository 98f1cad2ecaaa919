/*
 * Drives the catching mini game through text commands and checks its countdown, scoring, the
 * hamster's growth, its automatic end and the falling items. Ball polls the live balls between
 * half-second waits so that a test can press one whose texture is, or is not, Pepper. Checks then
 * read labels, transforms and MainGameScript fields.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MiniGameTests : GameTest
{
    /// <summary>Waits for a flying ball that is, or is not, the banned food; its command name.</summary>
    static string Ball(bool banned)
    {
        for (int tries = 0; tries < 60; tries++)
        {
            GameObject[] balls = Engine.Objects.Where(g => g.name == "Ball(Clone)").ToArray();
            // The index counts only objects named Ball(Clone), in Engine.Objects order, and
            // becomes the #i suffix of the command name; a ball is taken only while its x scale is
            // exactly 1.
            int i = Array.FindIndex(balls, b => (b.GetComponent<UITexture>().mainTexture.name == "Pepper") == banned && b.transform.localScale.x == 1);
            if (i >= 0) return "Ball(Clone)#" + i;
            Run("wait 0.5");
        }
        // 60 tries of half a second give up after 30 s of game time.
        throw new InvalidOperationException("no such ball");
    }

    static string Text(string label) { return Get<UILabel>(label).text; }

    [Fact]
    public void MiniGameCountsDownScoresFeedsTheHamsterAndEndsByItself()
    {
        string start = Run("press PlayGame_1", "wait 1.5");
        Assert.Contains("alpha: plays Music_1 (60.00 s)", start);
        Assert.Equal("3", Text("TimerLabel"));
        Run("wait 4");
        GameObject ball = Commands.Find("Ball(Clone)");
        Assert.Equal("alpha", ball.transform.parent.name);
        float y = ball.transform.localPosition.y;
        Run("wait 0.1");
        Assert.NotEqual(y, ball.transform.localPosition.y);
        Run("press " + Ball(false));
        Assert.Equal("1", Text("Scores"));
        // One good catch is expected to grow the hamster from 1 to 1.01, checked to three
        // decimals.
        Assert.Equal(1.01f, Commands.Find("Hamster").transform.localScale.x, 3);
        Run("press " + Ball(true));
        // The score falls from 1 to -4, so the banned food is expected to cost 5 points and to
        // shrink the hamster back to 1.
        Assert.Equal("-4", Text("Scores"));
        Assert.Equal(1, Commands.Find("Hamster").transform.localScale.x);
        Run("wait 60");
        Assert.Equal(0, Get<MainGameScript>("UI Root").V_state_sv);
        Assert.Equal(0, Alpha("alpha"));
    }

    [Fact]
    public void CatchStreakPaysABonusAndTheBannedFoodBreaksIt()
    {
        Run("press PlayGame_1", "wait 5.5");
        MainGameScript main = Get<MainGameScript>("UI Root");
        main.V_schet = 998;
        Run("press " + Ball(false));
        // The streak counter was set to 998; after one catch it restarts at 0 and a fresh score of
        // 0 becomes 3, one point plus a bonus of 2.
        Assert.Equal(0, main.V_schet);
        Assert.Equal("3", Text("Scores"));
        main.V_schet = 5;
        Assert.Contains(": plays Yuck", Run("press " + Ball(true)));
        Assert.Equal(0, main.V_schet);
    }

    [Fact]
    public void CaughtItemsFallAndFadeOut()
    {
        Run("wait 1");
        Transform first = Commands.Find("Item_1").transform;
        // After 1 s the first caught item is expected between y -185 and -175, and no third item
        // exists yet, so Find throws.
        Assert.InRange(first.localPosition.y, -185, -175);
        Assert.Throws<ArgumentException>(() => Commands.Find("Item_3"));
        Run("wait 0.5");
        Assert.InRange(Alpha("Item_1"), 0.01, 0.9);
        Assert.True(first.localScale.x > 1);
        Run("wait 1");
        Assert.DoesNotContain(Engine.Objects, g => g.name.StartsWith("Item_"));
    }
}
