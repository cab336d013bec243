/*
 * Tests the gift-box panel end to end. They cover how each entry opens it and the type sets drawn
 * for its three slots, which are kept in PlayerPrefs under allBoxType. They also cover the ad that
 * darkens the boxes, opening one box and then all, crediting through the fly effect, and the close
 * prompt with its analytics. Every test starts fresh from seed 1, so the first set and the random
 * rewards repeat from run to run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GiftTests
{
    /// <summary>
    /// Reads the sprite name of the first child image of the box object named Box0, Box1 or Box2.
    /// </summary>
    internal static string Box(int i) { return Game.Find("Box" + i).transform.GetChild(0).GetComponent<Image>().overrideSprite.name; }

    /// <summary>
    /// Watches the ad and waits two seconds for it to finish, then opens slot 1 and waits 1.5
    /// seconds for the reward popup.
    /// </summary>
    static void OpenFirstBox()
    {
        Game.Click("BoxEntry");
        Game.Click("WatchAdBtn");
        Game.Wait(2);
        Game.Click("OpenBtn1");
        Game.Wait(1.5f);
    }

    /// <summary>
    /// Picks the counter that matches the reward sprite: coins for the coin sprite, gems for any
    /// other.
    /// </summary>
    static int Counter(string sprite) { return sprite == "金币" ? CoinManager.Coins : CoinManager.Gens; }

    [Fact]
    public void EveryEntryOpensThePanelAndTheFirstSetIsGoldThenSilverOrGoldThenRare()
    {
        // Each entry is a space-separated click path. playTime is set to 1 so that the lucky roll
        // costs 150 gems, which a start with no gems can't pay; that path, like the wheel's, ends
        // at a not-enough popup whose box button opens the panel.
        var entries = new[] { "BoxEntry", "GoldAdd", "GenAdd", "ShopEntry ShopOpenBox", "LuckyEntry LuckyRollBtn GensNotEnoughBox", "WhellEntry OneSpinBtn GenNotEnoughBox" };
        foreach (var clicks in entries)
        {
            Game.Start(prefs: () => PlayerPrefs.SetInt("playTime", 1));
            foreach (var name in clicks.Split(' ')) Game.Click(name);
            Assert.True(Game.Shown("GiftPanel"), clicks);
            Assert.True(Game.Shown("WatchAdBtn"));
            Assert.Equal("黄金宝箱", Box(0));
            Assert.Contains(Box(1), new[] { "白银宝箱", "黄金宝箱" });
            Assert.Equal("稀有宝箱", Box(2));
        }
    }

    [Fact]
    public void LaterSetsFollowTheOddsOfEachSlotAndStayUntilABoxIsOpened()
    {
        Game.Start();
        Game.Click("BoxEntry");
        var seen = new[] { new HashSet<string>(), new HashSet<string>(), new HashSet<string>() };
        for (int n = 0; n < 60; n++)
        {
            // Setting both flags before the click makes it draw a new set. The second click, with
            // the flags as the first click left them, must keep the stored set unchanged.
            PlayerPrefs.SetInt("hasWatchBoxADs", 1);
            PlayerPrefs.SetInt("hasOpenOneBox", 1);
            Game.Click("BoxEntry");
            string set = PlayerPrefs.GetString("allBoxType");
            for (int i = 0; i < 3; i++) seen[i].Add(set.Split(',')[i]);
            Game.Click("BoxEntry");
            Assert.Equal(set, PlayerPrefs.GetString("allBoxType"));
        }
        // Sixty draws from seed 1 show every allowed type of each slot: 0 to 2 in the first, 1 or
        // 2 in the second, 2 or 3 in the third.
        Assert.Equal(new[] { "0", "1", "2" }, seen[0].OrderBy(s => s));
        Assert.Equal(new[] { "1", "2" }, seen[1].OrderBy(s => s));
        Assert.Equal(new[] { "2", "3" }, seen[2].OrderBy(s => s));
    }

    [Fact]
    public void WatchingTheAdDarkensTheBoxesAndAReopenedPanelStaysDarkWithItsOpenButtons()
    {
        Game.Start();
        Game.Click("BoxEntry");
        Game.Click("WatchAdBtn");
        // A tenth of a second into the ad the close button is already hidden; the rest of the two
        // seconds lets the boxes turn dark.
        Game.Wait(0.1f);
        Assert.False(Game.Shown("GiftCloseBtn"));
        Game.Wait(1.9f);
        Assert.All(new[] { 0, 1, 2 }, i => Assert.Equal("问号宝箱", Box(i)));
        Assert.True(Game.Shown("OpenBtn0") && Game.Shown("OpenBtn2") && Game.Shown("GiftCloseBtn"));
        Assert.False(Game.Shown("WatchAdBtn"));
        Game.Click("GiftCloseBtn");
        Game.Click("BoxEntry");
        Assert.Equal("问号宝箱", Box(1));
        Assert.True(Game.Shown("OpenBtn1"));
    }

    [Fact]
    public void OpeningOneBoxShowsItsRewardAndClosingCreditsItAndShowsTheOtherTwo()
    {
        Game.Start();
        OpenFirstBox();
        // With seed 1, slot 1 holds the gold type, so it now shows that type's opened sprite and
        // title.
        Assert.Equal("黄金宝箱_开", Box(1));
        Assert.Equal("黄金宝箱", Game.Text("BoxGetTitle"));
        Assert.True(Game.Shown("GetAllBtn") && Game.Shown("BoxGetGlow"));
        int num = int.Parse(Game.Text("BoxGetNum"));
        string kind = Game.Sprite("BoxGetImage");
        Game.Click("BoxGetBtn");
        Assert.Equal("问号宝箱", Box(2));
        // Three seconds let the fly effect credit the reward. Counters start at zero, so the
        // counter equals the shown number, and the two unopened boxes are revealed.
        Game.Wait(3);
        Assert.Equal(num, Counter(kind));
        Assert.Equal("稀有宝箱", Box(2));
        Assert.Contains(Box(0), new[] { "白银宝箱", "黄金宝箱" });
    }

    [Fact]
    public void EachBoxTypeGivesOnlyItsOwnRewards()
    {
        var rewards = new Dictionary<string, string[]>
        {
            { "0", new[] { "钻石10", "金币150", "金币100" } },
            { "1", new[] { "钻石30", "金币300", "金币200" } },
            { "2", new[] { "钻石99", "金币500", "金币400" } },
            { "3", new[] { "钻石200" } },
        };
        Game.Start();
        Game.Click("BoxEntry");
        foreach (var type in rewards.Keys)
        {
            var seen = new HashSet<string>();
            for (int n = 0; n < 150; n++)
            {
                // Forcing all three slots to one type and the open index to 0 makes every round
                // open a box of that type; OpenBtn0 is reactivated before each click.
                PlayerPrefs.SetString("allBoxType", type + "," + type + "," + type);
                PlayerPrefs.SetInt("openBoxIndex", 0);
                Game.Find("OpenBtn0").SetActive(true);
                Game.Click("OpenBtn0");
                Game.Wait(1.2f);
                seen.Add(Game.Sprite("BoxGetImage") + Game.Text("BoxGetNum"));
                Game.Find("ShowBoxGet").SetActive(false);
            }
            // The sets must match exactly, so the 150 rounds have to hit each reward of a type and
            // nothing else; type 3 has only 200 gems.
            Assert.Equal(rewards[type].OrderBy(s => s), seen.OrderBy(s => s));
        }
    }

    [Fact]
    public void GettingAllOpensTheOtherTwoCreditsBothThenAFreshPanelFollowsTheMessage()
    {
        Game.Start();
        OpenFirstBox();
        Game.Click("BoxGetBtn");
        Game.Wait(3);
        int coins = CoinManager.Coins, gens = CoinManager.Gens;
        Game.Click("GetAllBtn");
        Game.Wait(3);
        Assert.Equal("稀有宝箱_开", Box(2));
        Assert.Equal("稀有彩色宝箱", Game.Text("BoxGetAllTitle1"));
        // Slot 2 holds the rare type, whose only reward is 200 gems, so the second entry of the
        // get-all popup shows 200.
        Assert.Equal("200", Game.Text("BoxGetAllNum1"));
        int first = int.Parse(Game.Text("BoxGetAllNum"));
        bool firstGold = Game.Sprite("BoxGetAllImage") == "金币";
        Game.Click("BoxGetAllBtn");
        Game.Wait(3);
        // Both rewards are credited on closing: the rare box's 200 gems plus the first reward,
        // which goes to coins or gems according to its sprite.
        Assert.Equal(coins + (firstGold ? first : 0), CoinManager.Coins);
        Assert.Equal(gens + 200 + (firstGold ? 0 : first), CoinManager.Gens);
        Assert.Equal("恭喜您获得所有宝箱奖励，宝箱将自动更新", Game.Text("BoxMessage1Text"));
        Game.Click("BoxMessage1Close");
        Game.Wait(0.5f);
        Assert.True(Game.Shown("GiftPanel") && Game.Shown("WatchAdBtn"));
        Assert.Equal(0, PlayerPrefs.GetInt("openBoxIndex"));
    }

    [Fact]
    public void SameTypeRewardsAreCreditedAsOneEntry()
    {
        Game.Start();
        var all = Game.Get<ShowBoxGet1>();
        // Two coin rewards of 100 and 150 make a single fly-effect entry, and after three seconds
        // 100 + 150 = 250 coins are credited.
        all.OpenBoxGet("a", RewardType.jinBi, 100, "b", RewardType.jinBi, 150);
        all.CloseEvent();
        Assert.Single(Game.Get<FlyCoinEffect>()._data);
        Game.Wait(3);
        Assert.Equal(250, CoinManager.Coins);
    }

    [Fact]
    public void TappingABoxDescribesItsTypeOrSaysItIsTooDark()
    {
        Game.Start();
        Game.Click("BoxEntry");
        Game.Click("Box2");
        Assert.Equal("超稀有的宝箱，周围萦绕着彩虹色彩，打\n开后一定获得钻石", Game.Text("BoxMessageText"));
        Game.Click("BoxMessageClose");
        Game.Click("WatchAdBtn");
        Game.Wait(2);
        Game.Click("Box0");
        Assert.Equal("光线太暗无法辨别这个宝箱的品质", Game.Text("BoxMessageText"));
    }

    [Fact]
    public void ClosingAfterOneBoxAsksFirstAndSendsBox20Once()
    {
        Game.Start();
        Game.Click("BoxEntry");
        Game.Click("GiftCloseBtn");
        Assert.False(Game.Shown("GiftPanel"));
        OpenFirstBox();
        Game.Click("BoxGetBtn");
        Game.Wait(3);
        Game.Click("GiftCloseBtn");
        // Once a box has been opened, closing asks first, and the prompt shows the rare sprite for
        // slot 2.
        Assert.True(Game.Shown("QuitBoxUI"));
        Assert.Equal("稀有宝箱", Game.Sprite("QuitBox2"));
        Game.Click("QuitNo");
        Assert.True(Game.Shown("GiftPanel") && !Game.Shown("QuitBoxUI"));
        Game.Click("GiftCloseBtn");
        // The prompt has now appeared twice, yet its analytics event was sent only once.
        Assert.Equal(1, Game.Sent("closebox_show_number"));
        string set = PlayerPrefs.GetString("allBoxType");
        Game.Click("QuitYes");
        Assert.Equal(1, Game.Sent("closebox_select_yes_number"));
        // Answering yes keeps the panel open with a fresh set: the ad button is back and the open
        // index is 0.
        Assert.True(Game.Shown("GiftPanel") && Game.Shown("WatchAdBtn"));
        Assert.False(Game.Shown("QuitBoxUI"));
        Assert.Equal(0, PlayerPrefs.GetInt("openBoxIndex"));
    }

    [Fact]
    public void DebugKeysTallyTheBoxOdds()
    {
        Game.Start();
        Game.Click("BoxEntry");
        // One frame with Q held, then one with W; each key logs counts for the box types named in
        // the asserts.
        StandIn.Frame(1 / 60f, KeyCode.Q);
        Assert.True(Game.Logged("次黄金宝箱"));
        StandIn.Frame(1 / 60f, KeyCode.W);
        Assert.True(Game.Logged("次白银宝箱") && Game.Logged("次稀有宝箱"));
    }
}
