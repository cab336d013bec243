/*
 * Tests the Main scene loaded over the start screen: its top bar opening the gift panel and the
 * wheel, the not-enough popups leading to the gift panel, and pieces spawned through Program.Call
 * with the values they set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MainTests
{
    static void LoadMain(string states = "", System.Action prefs = null)
    {
        Game.Start(states, prefs: prefs);
        SceneManager.LoadScene("Main");
        // A tenth of a second lets the loaded scene run its first frames.
        Game.Wait(0.1f);
    }

    [Fact]
    public void TheTopBarOpensTheBoxesAndTheWheelAndRewardsAreCreditedThere()
    {
        LoadMain(prefs: () => CoinManager.Gens = 36);
        Assert.Equal("Main", UnityCallSDK.Instance.sceneName);
        Game.Click("GoldAdd");
        Game.Click("WatchAdBtn");
        Game.Wait(2);
        Game.Click("OpenBtn0");
        Game.Wait(1.5f);
        int num = int.Parse(Game.Text("BoxGetNum"));
        bool gold = Game.Sprite("BoxGetImage") == "金币";
        Game.Click("BoxGetBtn");
        Game.Wait(3);
        // Gems start at 36, so a gem reward lands at 36 plus its number and a coin reward at just
        // its number.
        Assert.Equal(gold ? num : 36 + num, gold ? CoinManager.Coins : CoinManager.Gens);
        Assert.Contains(GiftTests.Box(1), new[] { "白银宝箱", "黄金宝箱" });
        Assert.Equal("稀有宝箱", GiftTests.Box(2));
        Game.Click("GiftCloseBtn");
        Game.Click("QuitYes");
        Assert.True(Game.Shown("GiftPanel") && Game.Shown("WatchAdBtn"));
        Game.Click("GiftCloseBtn");
        Game.Click("MapAdd");
        Assert.True(Game.Shown("WhellPanel"));
    }

    [Fact]
    public void NotEnoughGemsLeadToTheBoxesOfThePlayScene()
    {
        LoadMain();
        Program.Call("GensNotEnough", "Open");
        Game.Click("GensNotEnoughBox");
        Assert.True(Game.Shown("GiftPanel"));
        Game.Click("GiftCloseBtn");
        Game.Click("MapAdd");
        Game.Click("OneSpinBtn");
        Game.Click("GenNotEnoughBox");
        Assert.True(Game.Shown("GiftPanel") && !Game.Shown("WhellPanel"));
    }

    [Fact]
    public void PlayPiecesSpawnPointAndSetTheirValues()
    {
        LoadMain();
        var car = (GameObject)Program.Call("VehiclesCreatePlayer", "_Player", "1");
        Assert.Equal("Truck(Clone)", car.name);
        // The spawned truck stands at (5, 2), turned 90 degrees about z. Its force direction (0.6,
        // 0.8) has length 1, its joints break at 500 and its renderers sort at 200.
        Assert.Equal(new Vector3(5, 2, 0), car.transform.position);
        Assert.Equal(90, car.transform.rotation.eulerAngles.z, 3);
        Assert.Equal(new Vector3(0.6f, 0.8f, 0), Game.Get<DirectionAddForce>().Direction);
        Assert.All(Game.Get<RigidbodyContact>().fixedJoint2DARM, j => Assert.Equal(500, j.breakForce));
        Assert.All(Game.Get<FixSystem>().renderer, r => Assert.Equal(200, r.sortingOrder));
    }
}
