/*
 * Drives the SDK bridge as the game would: each test calls one of its request methods, then feeds
 * reply codes through SDKCallU3D and reads coins, run counts and the codes recorded in
 * U3dPlugin.calls. Game.Start takes a "code=values" list, separated by semicolons, that sets what
 * the SDK reports for each code, and it resets the scene, coins and recorded calls. The test
 * callbacks add 1, 10 or 100 to one counter, so a single total shows how many times each callback
 * ran.
 */
using System.Linq;
using com.xstargame.sdk;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SdkTests
{
    static UnityCallSDK Sdk { get { return UnityCallSDK.Instance; } }
    /// <summary>
    /// Counts how often a code was sent to the plugin since the last Game.Start; a code never sent
    /// gives 0.
    /// </summary>
    static int Calls(string code) { return U3dPlugin.calls.Count(c => c == code); }

    [Fact]
    public void AdRewardRepliesCreditCoinsAndRunTheCallback()
    {
        Game.Start();
        int runs = 0;
        foreach (var code in new[] { "50", "5" })
        {
            Sdk.LookAdvertisinged(() => runs++);
            Sdk.SDKCallU3D(code);
        }
        // 22 is reached as 1 per ad reply ("50" then "5") plus 10 for each of the replies "51" and
        // "6". The four replies together credit 10000 coins.
        Sdk.GetDoubleGoldsed(() => runs += 10);
        Sdk.SDKCallU3D("51");
        Sdk.SDKCallU3D("6");
        Assert.Equal(22, runs);
        Assert.Equal(10000, CoinManager.Coins);
    }

    [Fact]
    public void PurchasesCreditOnlyOnTheirReplyWhichBillingNeverSends()
    {
        Game.Start();
        int runs = 0;
        Sdk.Get_6000GlodsSuccessed(() => runs++);
        Sdk.Get_10000GlodsSuccessed(() => runs++);
        Sdk.Get_20000GlodsSuccessed(() => runs++);
        Sdk.BuyGiftBags(() => runs++);
        // After a full second with no reply nothing has been credited, so billing alone never
        // grants coins.
        Game.Wait(1);
        Assert.Equal(0, CoinManager.Coins);
        // Each reply code runs its own callback once and credits coins, 56000 in total.
        foreach (var code in new[] { "1", "2", "3", "4" }) Sdk.SDKCallU3D(code);
        Assert.Equal(4, runs);
        Assert.Equal(56000, CoinManager.Coins);
    }

    [Fact]
    public void InitAndFreeGiftRepliesRunTheirCallbacks()
    {
        Game.Start();
        int runs = 0;
        Sdk.InitMessage(() => runs++);
        Sdk.SDKCallU3D("801");
        Sdk.SDKCallU3D("802");
        Assert.Equal(2, runs);
        // The last three requests, sent after the init replies, come in this fixed order.
        Assert.Equal(new[] { "101", "103", "500" }, U3dPlugin.calls.Skip(U3dPlugin.calls.Count - 3));
        Sdk.GetFreeGiftFunc(() => runs += 10);
        Sdk.GetAllFreeGiftFunc(() => runs += 100);
        Game.Wait(0.1f);
        // 113 reads digit by digit: the init callback ran 3 times, and each free-gift callback ran
        // once without any reply.
        Assert.Equal(113, runs);
    }

    [Fact]
    public void LoadingRunsItsCallbackOnceOnTheReplyOrAtOnceOrAfterSevenSeconds()
    {
        Game.Start("113=1");
        int runs = 0;
        // With state 1 the callback waits for a reply, and without one it runs after seven
        // seconds.
        Sdk.Loading(() => runs++);
        Assert.Equal(0, runs);
        Game.Wait(8);
        Assert.Equal(1, runs);
        Sdk.Loading(() => runs++);
        // The name is restored before the check. The second call still fires between 6.9 s and 7.1
        // s.
        Sdk.gameObject.name = "away";
        Game.Wait(6.9f);
        Sdk.gameObject.name = "UnityCallSDK";
        Assert.Equal(1, runs);
        Game.Wait(0.2f);
        Assert.Equal(2, runs);
        Game.Start("113=0");
        // With state 0 the callback runs during the call and no 113 request is recorded.
        Sdk.Loading(() => runs++);
        Assert.Equal(3, runs);
        Assert.Equal(0, Calls("113"));
    }

    [Fact]
    public void TheInterstitialCyclePausesPlayInMainAndResumesOnItsReply()
    {
        Game.Start("106=1,5");
        // The cycle is run in the Main scene, where it pauses play.
        SceneManager.LoadScene("Main");
        Sdk.InsertAD_01();
        while (Calls("106") == 0) StandIn.Frame();
        Assert.True(Time.realtimeSinceStartup > 8);
        Assert.True(BadLogic.pause);
        Assert.Equal(0, Time.timeScale);
        StandIn.Frame();
        Assert.False(BadLogic.pause);
        Assert.Equal(1, Time.timeScale);
        // The second value, 5, is the period, so one more request falls within 5.1 s.
        Game.Wait(5.1f);
        Assert.Equal(2, Calls("106"));
        Game.Start("106=0");
        Sdk.InsertAD_01();
        Game.Wait(60);
        Assert.Equal(0, Calls("106"));
    }

    [Fact]
    public void TheBannerRefreshesByItsPeriodsWhileIndexIs0()
    {
        // The values are a state followed by periods. The first request is sent during OpenBanner,
        // and the next ones are timed only while index is 0.
        Game.Start("126=1,30,0,90");
        Sdk.OpenBanner();
        Assert.Equal(1, Calls("126"));
        Sdk.index = 0;
        Game.Wait(28);
        Assert.Equal(2, Calls("126"));
        Game.Wait(30);
        Assert.Equal(3, Calls("126"));
        Sdk.SDKCallU3D("150");
        // After reply "150" the next period is longer: 60 s gives no request, and 91 s in total
        // gives one.
        Game.Wait(60);
        Assert.Equal(3, Calls("126"));
        Game.Wait(31);
        Assert.Equal(4, Calls("126"));
    }

    [Fact]
    public void AdsAreRequestedOnlyWhenTheirStateAllowsThem()
    {
        Game.Start("114=1;108=3;105=2;103=1");
        Sdk.GameOver();
        Sdk.OpenMap();
        Sdk.PushGame();
        Sdk.KaiPing(() => { });
        // Expected counts are listed in code order 114, 108, 105, 103. State 2 for 105 suppresses
        // its request.
        Assert.Equal(new[] { 1, 1, 0, 2 }, new[] { Calls("114"), Calls("108"), Calls("105"), Calls("103") });
        Sdk.QuitGame();
        Assert.True(StandIn.quitRequested);
    }

    [Fact]
    public void TheEndPanelShowsDoubleGoldsAndGiftBagsByState()
    {
        // State 3 for code 4 marks the end-panel gift bag as black.
        Game.Start("51=0;6=3;4=3;50=1");
        SceneManager.LoadScene("Main");
        Sdk.DoubleGolds();
        Assert.True(Game.Shown("DoubleGoldsBtn"));
        Sdk.GetDoubleGoldsed(() => { });
        Assert.Equal(1, Calls("6"));
        Sdk.GiftBags();
        Assert.True(Game.Shown("EndGiftBags") && Sdk.isBlack);
        Sdk.LookAdvertising();
        Assert.True(Game.Shown("ShiPinBtn"));
        Sdk.LookAdvertisinged(() => { });
        Assert.Equal(1, Calls("50"));
    }

    [Fact]
    public void CoinPackStatesPickTheBlackOrWhiteSprite()
    {
        // States 3 and 2 pick the 付费 sprite and set the pack's flag, and state 1 picks the 免费
        // sprite.
        Game.Start("1=3;2=1;3=2");
        Game.Click("IAPEntry");
        Sdk.Get_6000Glods();
        Sdk.Get_10000Glods();
        Sdk.Get_20000Glods();
        Assert.Equal(new[] { "6000金币_付费", "10000金币_免费", "20000金币_付费" }, new[] { Game.Sprite("Pack6000"), Game.Sprite("Pack10000"), Game.Sprite("Pack20000") });
        Assert.True(Sdk.isBlackOrWhite6000Glods && !Sdk.isBlackOrWhite10000Glods && Sdk.isBlackOrWhite20000Glods);
    }

    [Fact]
    public void AMissingJavaMethodReadsAsState0()
    {
        Game.Start("126=1,30,0,90");
        // Swaps the private recorder for a real Java class that lacks the method, and restores
        // null in finally so later tests record again.
        var field = typeof(UnityCallSDK).GetField("U3dPlugin", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        field.SetValue(null, new AndroidJavaClass("com.unity3d.player.UnityPlayer"));
        try { Assert.Equal(new[] { "0" }, UnityCallSDK.U3dCallSDKReturnString("126")); }
        finally { field.SetValue(null, null); }
    }
}
