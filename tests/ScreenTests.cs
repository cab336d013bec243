/*
 * Tests the home screen as driven by SDK states and PlayerPrefs: the counters, the first-start
 * tutorial, the company name, the more-games button, the shop red point and contact line,
 * quitting, and the wheel mask. AnalyticsTests checks which events reach the SDK only once per
 * device and which are sent every time.
 */
using com.xstargame.sdk;
using UnityEngine;
using Xunit;

public class ScreenTests
{
    [Fact]
    public void CountersShowAndFollowTheirValues()
    {
        Game.Start(prefs: () => { CoinManager.Coins = 5; CoinManager.Maps = 6; CoinManager.Gens = 7; });
        Assert.Equal(new[] { "5", "6", "7" }, new[] { Game.Text("GoldNum"), Game.Text("MapNum"), Game.Text("GenNum") });
        CoinManager.Gens = 70;
        // The counters refresh over frames, so 0.3 seconds pass before the new value shows.
        Game.Wait(0.3f);
        Assert.Equal("70", Game.Text("GenNum"));
    }

    [Fact]
    public void TheTutorialRunsOnTheFirstStartOnlyAndHelpStartsItAtStepOne()
    {
        Game.Start();
        Assert.True(Game.Shown("Step1") && !Game.Shown("Step2"));
        Game.Click("Step1Next");
        Game.Click("Step2Next");
        Assert.True(Game.Shown("Step3") && !Game.Shown("Step1"));
        Game.Click("Step3Close");
        Assert.False(Game.Shown("Tutourial"));
        // With FirstTutourialFinish set, the tutorial stays hidden, and help opens it at step 1
        // alone.
        Game.Start(prefs: () => PlayerPrefs.SetInt("FirstTutourialFinish", 1));
        Assert.False(Game.Shown("Tutourial"));
        Game.Click("HelpEntry");
        Assert.True(Game.Shown("Step1") && !Game.Shown("Step2") && !Game.Shown("Step3"));
    }

    [Fact]
    public void TheCompanyNameFromTheSdkShowsOnHomeAndInAbout()
    {
        // A "company=name" state feeds both the home label and the about line.
        Game.Start("company=测试公司");
        Assert.Equal("测试公司", Game.Text("CompanyName"));
        Game.Click("AboutEntry");
        Assert.Equal("公司名称：测试公司", Game.Text("AboutCompany"));
    }

    [Fact]
    public void MoreGamesShowsOnlyWhenTheSdkSaysSo()
    {
        // State 902 set to 1 shows the more-games button, whose click records call 902; set to 0,
        // it hides the button.
        Game.Start("902=1");
        Game.Click("MoreGameBtn");
        Assert.Contains("902", U3dPlugin.calls);
        Game.Start("902=0");
        Assert.False(Game.Shown("MoreGame"));
    }

    [Fact]
    public void TheShopRedPointShowsOncePerDayAndTheContactLineByState()
    {
        Game.Start("100=1");
        Assert.True(Game.Shown("ShopRedPoint"));
        Game.Click("ShopEntry");
        Assert.False(Game.Shown("ShopRedPoint"));
        Assert.True(Game.Shown("Tel"));
        // The shop point is marked as seen under a PlayerPrefs key equal to today's short date, so
        // setting that key hides it; state 100 shows or hides the contact line.
        string day = System.DateTime.Now.ToShortDateString();
        Game.Start("100=0", prefs: () => PlayerPrefs.SetInt(day, 1));
        Assert.False(Game.Shown("ShopRedPoint"));
        Game.Click("ShopEntry");
        Assert.False(Game.Shown("Tel"));
    }

    [Fact]
    public void QuitEndsTheApplication()
    {
        Game.Start();
        Game.Click("QuitEntry");
        Assert.True(StandIn.quitRequested);
    }

    [Fact]
    public void TheWheelMaskHidesItselfAfterFourSeconds()
    {
        Game.Start(prefs: () => CoinManager.Gens = 36);
        Game.Click("WhellEntry");
        Game.Click("OneSpinBtn");
        // The mask stays for 4 seconds after a spin: still shown at 3.9, gone by 4.1.
        Game.Wait(3.9f);
        Assert.True(Game.Shown("WhellMask"));
        Game.Wait(0.2f);
        Assert.False(Game.Shown("WhellMask"));
    }
}

public class AnalyticsTests
{
    [Fact]
    public void FlaggedEventsReachTheSdkOncePerDeviceAndCountsEveryTime()
    {
        // 72 gems, twice the 36 that the wheel-mask test starts with, cover both spins.
        Game.Start(prefs: () => CoinManager.Gens = 72);
        for (int n = 0; n < 2; n++)
        {
            Game.Click("WhellEntry");
            Game.Click("OneSpinBtn");
            Game.Wait(6);
            Game.Click("WhellRewardClose");
            Game.Click("WhellCloseBtn");
        }
        Assert.Equal(1, Game.Sent("enter_turntable_number"));
        Assert.Equal(1, Game.Sent("try_once_luckdraw_number"));
        // The number events are sent once across both spins and the time events once per spin; the
        // first-try event carries "1" and an empty string.
        Assert.Equal(2, Game.Sent("try_once_luckdraw_time"));
        Assert.Equal(2, Game.Sent("success_once_luckdraw_time"));
        Assert.Equal(new[] { "frist_once_luckdraw_number_try", "1", "" }, U3dPlugin.events.Find(e => e[0] == "frist_once_luckdraw_number_try"));
        Assert.Equal(2, PlayerPrefs.GetInt("TotalWhellOpen"));
    }

    [Fact]
    public void EachBoxEntryTellsItsOriginOnceAndTheTotalOnlyOnce()
    {
        // The tutorial is marked finished so the start shows none.
        Game.Start(prefs: () => PlayerPrefs.SetInt("FirstTutourialFinish", 1));
        Game.Click("GoldAdd");
        Game.Click("GiftCloseBtn");
        Game.Click("GenAdd");
        Game.Click("GiftCloseBtn");
        Game.Click("GenAdd");
        // GoldAdd reports origin "3" and GenAdd reports "2"; the second GenAdd sends nothing new,
        // and the total is sent only once.
        Assert.Equal(new[] { "3", "2" }, U3dPlugin.events.FindAll(e => e[0] == "enter_treasurebox_number").ConvertAll(e => e[1]));
        Assert.Equal(1, Game.Sent("enter_treasurebox_number_total"));
    }
}
