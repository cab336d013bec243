/*
 * Runs the gem shop and the coin-purchase panel through clicks, checking when gems are spent, that
 * rewards arrive only through the fly effect, and which codes reach the SDK. Coins and maps from
 * the gem shop are credited over about three seconds. Coin packs are granted in place or sent to
 * billing depending on the state set for their code.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ShopTests
{
    [Fact]
    public void GemsBuyCoinsAndMapsCreditedOnceThroughTheFlyEffect()
    {
        Game.Start(prefs: () => CoinManager.Gens = 475);
        Game.Click("ShopEntry");
        // The entry is clicked twice, but the first-visit event is counted only once.
        Game.Click("ShopEntry");
        Assert.Equal(1, Game.Sent("frist_into_store_number"));
        Game.Click("Coins1000");
        // Gems are spent at once (475 to 75 for 1000 coins), while the coins arrive only after the
        // fly effect finishes.
        Assert.Equal(75, CoinManager.Gens);
        Assert.Equal(0, CoinManager.Coins);
        Game.Wait(3);
        Assert.Equal(1000, CoinManager.Coins);
        Game.Click("Maps5");
        Game.Wait(3);
        Assert.Equal(new[] { 0, 5, 1000 }, new[] { CoinManager.Gens, CoinManager.Maps, CoinManager.Coins });
        CoinManager.Gens = 475;
        Game.Click("Coins1000");
        Game.Wait(1.5f);
        // The second buy starts 1.5 s into the first flight. The totals still double exactly, so
        // overlapping flights neither lose nor repeat a credit.
        Game.Click("Maps5");
        Game.Wait(3);
        Assert.Equal(new[] { 0, 10, 2000 }, new[] { CoinManager.Gens, CoinManager.Maps, CoinManager.Coins });
    }

    [Fact]
    public void TooFewGemsShowsThePopupThatLeadsToTheBoxesOrTheWheel()
    {
        Game.Start(prefs: () => CoinManager.Gens = 14);
        Game.Click("ShopEntry");
        Game.Click("Maps1");
        // 14 gems is below the price of one map, so the popup appears and neither gems nor maps
        // change.
        Assert.True(Game.Shown("GensNotEnough"));
        Assert.Equal(new[] { 14, 0 }, new[] { CoinManager.Gens, CoinManager.Maps });
        Game.Click("GensNotEnoughWhell");
        Assert.True(Game.Shown("WhellPanel"));
        Assert.False(Game.Shown("PanelMap") || Game.Shown("GensNotEnough"));
        Game.Click("Coins5000");
        Game.Click("GensNotEnoughBox");
        Assert.True(Game.Shown("GiftPanel"));
    }

    [Fact]
    public void FlyEffectCreditsInTicksToTheExactTotal()
    {
        Game.Start();
        Game.Get<FlyCoinEffect>().ShowFlyCoinEffect(new List<coinData> { new coinData { _coinType = coinType.glod, _coinNum = 1888 } });
        Game.Wait(1.5f);
        // Midway through, only part of the 1888 has been added. The last tick makes up the exact
        // remainder.
        Assert.InRange(CoinManager.Coins, 1, 1887);
        Game.Wait(1.5f);
        Assert.Equal(1888, CoinManager.Coins);
    }
}

public class PurchaseTests
{
    [Fact]
    public void TheAdGives5000CoinsThenA60SecondCooldown()
    {
        Game.Start("50=1");
        Game.Click("IAPEntry");
        Assert.True(Game.Shown("FreeGolds"));
        Game.Click("FreeGolds");
        Game.Wait(0.1f);
        Assert.Equal(5000, CoinManager.Coins);
        // The cooldown starts at 60, and the button can't be clicked again until it runs out.
        Assert.Equal("60", Game.Text("TextTime"));
        Assert.Equal("成功获得5000金币", Game.Text("TiShi"));
        Assert.False(Program.Click("FreeGolds"));
        Game.Click("ReminderBtn");
        Assert.True(Game.Shown("Reminder"));
        Game.Wait(3.1f);
        // The reminder and the tip both close by themselves within 3.1 s.
        Assert.False(Game.Shown("Reminder") || Game.Shown("TiShi"));
    }

    [Fact]
    public void WhenTheAdIsOffOnlyTheResultScreenCodeIsTried()
    {
        Game.Start("50=0;5=0");
        Game.Click("IAPEntry");
        Assert.False(Game.Shown("FreeGolds"));
        Game.Start("50=2;5=1");
        Game.Click("IAPEntry");
        Game.Click("FreeGolds");
        // With ad state 2 the button shows but sends the result-screen code 5 instead of 50.
        Assert.Contains("5", com.xstargame.sdk.U3dPlugin.calls);
    }

    [Fact]
    public void WhiteCoinPacksAreGrantedHereAndBlackOnesGoToBillingWhichAnswersUnpaid()
    {
        Game.Start("1=0;2=2");
        Game.Click("IAPEntry");
        // Pack states are read through these calls before the packs are clicked.
        Program.Call("UnityCallSDK", "Get_6000Glods");
        Program.Call("UnityCallSDK", "Get_10000Glods");
        Assert.Equal("10000金币_付费", Game.Sprite("Pack10000"));
        Game.Click("Pack6000");
        Assert.Equal(6000, CoinManager.Coins);
        // State 0 grants 6000 directly and then disables the pack. State 2 sends code 2 to
        // billing, which credits nothing.
        Assert.False(Program.Click("Pack6000"));
        Game.Click("Pack10000");
        Game.Click("Pack20000");
        Game.Wait(1);
        Assert.Equal(6000, CoinManager.Coins);
        Assert.Contains("2", com.xstargame.sdk.U3dPlugin.calls);
        // The tap sound plays for each of the three pack clicks, including the billed ones.
        Assert.Equal(3, Game.Get<SoundMusicManager>()._tapIAP.plays);
    }

    [Fact]
    public void GiftBagSaleOffsAndPopupShowAndHide()
    {
        Game.Start("4=2");
        Game.Click("IAPEntry");
        Assert.True(Game.Shown("GiftBags"));
        Game.Click("GiftBagsSaleOff");
        Assert.False(Game.Shown("GiftBags"));
        // Hiding the gift bag through its sale-off button also sends code 700.
        Assert.Contains("700", com.xstargame.sdk.U3dPlugin.calls);
        Game.Click("SaleOff2");
        Assert.False(Game.Shown("SaleOff2"));
        Game.Click("OpenWindows");
        Assert.True(Game.Shown("SaleOffPopup"));
        Game.Click("PopupSaleOff");
        Assert.False(Game.Shown("SaleOffPopup"));
        Game.Start("4=0");
        Game.Click("IAPEntry");
        Assert.False(Game.Shown("GiftBags"));
    }
}
