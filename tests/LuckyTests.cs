/*
 * Tests the lucky roll: the free first play and the cost and prize range of each later play, keyed
 * by the playTime preference. They also cover the not-enough popup, the end after the sixth play,
 * the red point on the entry and the debug keys. The four reels are read back from where their
 * digit images stand, so the shown digits can be checked against the prize.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LuckyTests
{
    /// <summary>The digit whose image stands at the reel's show point.</summary>
    static int Digit(string reel)
    {
        // Children 0 to 9 are the digit images and child 10 marks the show point. Exactly one
        // image must lie within 1 unit of it, and its sprite name after the first two characters
        // is the digit.
        var t = Game.Find(reel).transform;
        var show = t.GetChild(10).position;
        var image = Enumerable.Range(0, 10).Select(i => t.GetChild(i)).Single(c => Vector3.Distance(c.position, show) < 1);
        return int.Parse(image.GetComponent<Image>().overrideSprite.name.Substring(2));
    }

    static void Play()
    {
        Game.Click("LuckyRollBtn");
        Game.Wait(4);
    }

    [Fact]
    public void TheFirstPlayIsFreeTheReelsShowTheRolledNumberAndClosingCreditsIt()
    {
        Game.Start();
        Game.Click("LuckyEntry");
        Game.Wait(0.5f);
        Assert.True(Game.Shown("LuckyFree"));
        Play();
        int won = int.Parse(Game.Text("LuckyRewardNum"));
        // The free play wins 100 less 10 up to 100 plus 14, the first entry of the tier table in
        // the next test.
        Assert.InRange(won, 90, 114);
        Assert.Equal(won, Digit("Reel1000") * 1000 + Digit("Reel100") * 100 + Digit("Reel10") * 10 + Digit("Reel1"));
        Assert.True(Game.Shown("DropEffect") && Game.Shown("LuckyGenNum"));
        Assert.Equal("150", Game.Text("LuckyGenNum"));
        Game.Click("LuckyRewardClose");
        Game.Wait(3);
        Assert.Equal(won, CoinManager.Gens);
        Game.Wait(2);
        Assert.False(Game.Shown("DropEffect") || Game.Shown("LuckyFlash"));
        Game.Click("LuckyCloseBtn");
        Game.Click("LuckyEntry");
        // Reopening resets each reel to ten different digit sprites.
        Assert.All(new[] { "Reel1000", "Reel100", "Reel10", "Reel1" }, r => Assert.Equal(10, Enumerable.Range(0, 10).Select(i => Game.Find(r).transform.GetChild(i).GetComponent<Image>().overrideSprite).Distinct().Count()));
    }

    [Fact]
    public void EachPlayCostsItsTierAndWinsWithinItsRange()
    {
        int[] cost = { 0, 150, 550, 1000, 1550, 2300 }, output = { 100, 300, 750, 1250, 1850, 2630 };
        for (int n = 1; n < 6; n++)
        {
            // Each round starts with exactly the tier's cost, so paying leaves 0 gems. For
            // playTime 3, that means 1000 gems and a prize of 1240 to 1264.
            Game.Start(prefs: () => { PlayerPrefs.SetInt("playTime", n); CoinManager.Gens = cost[n]; });
            Game.Click("LuckyEntry");
            Game.Wait(0.5f);
            Assert.Equal(cost[n].ToString(), Game.Text("LuckyGenNum"));
            Play();
            Assert.Equal(0, CoinManager.Gens);
            Assert.InRange(int.Parse(Game.Text("LuckyRewardNum")), output[n] - 10, output[n] + 14);
            Assert.Equal(n + 1, PlayerPrefs.GetInt("playTime"));
        }
    }

    [Fact]
    public void TooFewGemsShowsTheNotEnoughPopup()
    {
        // 149 gems is one short of the 150 that the second play costs, so the roll must leave the
        // count untouched.
        Game.Start(prefs: () => { PlayerPrefs.SetInt("playTime", 1); CoinManager.Gens = 149; });
        Game.Click("LuckyEntry");
        Game.Wait(0.5f);
        Game.Click("LuckyRollBtn");
        Assert.True(Game.Shown("GensNotEnough"));
        Assert.Equal(149, CoinManager.Gens);
    }

    [Fact]
    public void AfterTheSixthPlayTheEndShowsAndTheEntryHides()
    {
        // playTime 5 is the sixth and last play, costing 2300 gems.
        Game.Start(prefs: () => { PlayerPrefs.SetInt("playTime", 5); CoinManager.Gens = 2300; });
        Game.Click("LuckyEntry");
        Game.Wait(0.5f);
        Play();
        Assert.True(Game.Shown("LuckyEnd"));
        Assert.False(Game.Shown("LuckyRollBtn") || Game.Shown("LuckyEntry"));
        Game.Start(prefs: () => PlayerPrefs.SetInt("playTime", 6));
        Assert.False(Game.Shown("LuckyEntry"));
    }

    [Fact]
    public void TheRedPointShowsWhenTheNextPlayIsAffordable()
    {
        // At playTime 2 the next play costs 550, so 549 gems hide the point and 550 show it within
        // half a second.
        Game.Start(prefs: () => { PlayerPrefs.SetInt("playTime", 2); CoinManager.Gens = 549; });
        Game.Wait(0.5f);
        Assert.False(Game.Shown("LuckyRedPoint"));
        CoinManager.Gens = 550;
        Game.Wait(0.5f);
        Assert.True(Game.Shown("LuckyRedPoint"));
    }

    [Fact]
    public void DebugKeysPlayRollAndResetTheReels()
    {
        Game.Start(prefs: () => CoinManager.Gens = 5000);
        Game.Click("LuckyEntry");
        Game.Wait(0.5f);
        // With 5000 gems, D plays a round; B then sets the tens reel back to 0 after a wait, and C
        // sets the hundreds reel back at once.
        StandIn.Frame(1 / 60f, KeyCode.D);
        Game.Wait(4);
        Assert.Equal(1, PlayerPrefs.GetInt("playTime"));
        Assert.NotEqual(0, Digit("Reel10"));
        StandIn.Frame(1 / 60f, KeyCode.B);
        Game.Wait(4);
        Assert.Equal(0, Digit("Reel10"));
        StandIn.Frame(1 / 60f, KeyCode.D);
        Game.Wait(4);
        Assert.NotEqual(0, Digit("Reel100"));
        StandIn.Frame(1 / 60f, KeyCode.C);
        Assert.Equal(0, Digit("Reel100"));
    }
}
