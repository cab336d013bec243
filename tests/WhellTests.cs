/*
 * Spins the gem wheel through its buttons and checks what a spin costs, where the wheel stops, the
 * prizes it shows and what closing the reward panel credits. The gold, gens and maps arrays hold
 * each prize's amount by index, one non-zero kind per prize, so Landed turns the wheel's angle
 * into the index that should have paid out.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WhellTests
{
    /// <summary>
    /// Index i is the prize lying 36·i degrees clockwise from 0°.
    /// </summary>
    static readonly int[] gold = { 200, 0, 60, 0, 0, 1888, 0, 200, 0, 0 }, gens = { 0, 777, 0, 0, 10, 0, 100, 0, 0, 30 }, maps = { 0, 0, 0, 10, 0, 0, 0, 0, 20, 0 };

    /// <summary>The prize under the pointer: node rests at z = -angle, each prize 36° clockwise from 0°.</summary>
    static int Landed() { return (int)(Mathf.Repeat(-Game.Find("WhellNode").transform.eulerAngles.z, 360) / 36); }

    [Fact]
    public void OneSpinTakes36GemsStopsOnTheRolledPrizeAndClosingCreditsIt()
    {
        Game.Start(prefs: () => CoinManager.Gens = 100);
        Game.Click("WhellEntry");
        Game.Click("OneSpinBtn");
        // One spin costs 36 gems (100 to 64), and the mask blocks input while the wheel turns.
        Assert.Equal(64, CoinManager.Gens);
        Assert.True(Game.Shown("WhellMask"));
        Game.Wait(6);
        int prize = Landed();
        Assert.True(Game.Shown("OneItem"));
        Assert.Equal((gold[prize] + gens[prize] + maps[prize]).ToString(), Game.Text("OneItemNum"));
        Game.Click("WhellRewardClose");
        // Closing starts the fly effect, so the prize is credited only after it ends.
        Game.Wait(3);
        Assert.Equal(gold[prize], CoinManager.Coins);
        Assert.Equal(64 + gens[prize], CoinManager.Gens);
        Assert.Equal(maps[prize], CoinManager.Maps);
    }

    [Fact]
    public void OneSpinNeverLandsOnPrize1Or5()
    {
        // 1440 gems pays for exactly 40 single spins.
        Game.Start(prefs: () => CoinManager.Gens = 36 * 40);
        Game.Click("WhellEntry");
        for (int n = 0; n < 40; n++)
        {
            Game.Click("OneSpinBtn");
            Game.Wait(6);
            Assert.DoesNotContain(Landed(), new[] { 1, 5 });
            Game.Click("WhellRewardClose");
        }
    }

    [Fact]
    public void ChancesBecomeThresholdsForARollOf0To99()
    {
        Game.Start();
        Game.Click("WhellEntry");
        // Each factor is 100 minus the running sum of chances. The gaps 10, 5, 15, 10, 10, 5, 10,
        // 15, 10, 10 are the per-prize chances and add up to 100.
        Assert.Equal(new[] { 90, 85, 70, 60, 50, 45, 35, 20, 10, 0 }, Game.Get<MyTestWhell>().allDatas.Select(d => d.factor));
    }

    [Fact]
    public void TooFewGemsShowsTheNotEnoughPopupWhichLeadsToTheBoxes()
    {
        Game.Start(prefs: () => CoinManager.Gens = 299);
        Game.Click("WhellEntry");
        Game.Click("TenSpinBtn");
        // 299 is one short of the 300 a ten-spin costs, so nothing is charged.
        Assert.Equal(299, CoinManager.Gens);
        Assert.True(Game.Shown("GenNotEnough"));
        Game.Click("GenNotEnoughBox");
        Assert.False(Game.Shown("WhellPanel"));
        Assert.True(Game.Shown("GiftPanel"));
        CoinManager.Gens = 35;
        Game.Click("MapAdd");
        Game.Click("OneSpinBtn");
        // 35 is one short of a single spin.
        Assert.True(Game.Shown("GenNotEnough"));
    }

    [Fact]
    public void TenSpinsTake300GemsShowTwelvePrizesTheFirstEverBeing5AndCreditTheTotals()
    {
        Game.Start(prefs: () => CoinManager.Gens = 600);
        Game.Click("WhellEntry");
        Game.Click("TenSpinBtn");
        Assert.Equal(300, CoinManager.Gens);
        Game.Wait(7);
        Assert.False(Game.Shown("OneItem"));
        // The very first ten-spin always shows 1888 first.
        Assert.Equal("1888", Game.Text("TenItem0Num"));
        int[] sums = new int[3];
        string[] kinds = { "金币", "钻石", "地图" };
        for (int i = 0; i < 12; i++)
            sums[System.Array.IndexOf(kinds, Game.Sprite("TenItem" + i + "Icon"))] += int.Parse(Game.Text("TenItem" + i + "Num"));
        Game.Click("WhellRewardClose");
        Game.Wait(3);
        Assert.Equal(new[] { sums[0], 300 + sums[1], sums[2] }, new[] { CoinManager.Coins, CoinManager.Gens, CoinManager.Maps });
        Assert.False(Game.Shown("WhellMask"));
        Game.Click("TenSpinBtn");
        Game.Wait(7);
        int prize = Landed();
        // On later ten-spins the first shown prize is the one the wheel stopped on.
        Assert.Equal((gold[prize] + gens[prize] + maps[prize]).ToString(), Game.Text("TenItem0Num"));
    }

    [Fact]
    public void DemoWheelSpinsAndStopsAtRandom()
    {
        Game.Start();
        Game.Click("DemoStartBtn");
        Game.Wait(1);
        // No end log is written while the demo wheel spins; it appears only after stop is clicked.
        Assert.False(Game.Logged("转盘结束"));
        Game.Click("DemoStopBtn");
        Game.Wait(3);
        Assert.True(Game.Logged("转盘结束"));
    }
}
