/*
 * Checks startup: the first request sent to the SDK is code 800, the game lands on the Home scene,
 * and the local date is filled only when the next minute begins.
 */
using com.xstargame.sdk;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    [Fact]
    public void InitAsksTheSdkThenLoadsHomeAndTheDateFillsAtTheNextMinute()
    {
        Game.Start();
        Assert.Equal("800", U3dPlugin.calls[0]);
        Assert.Equal("Home", SceneManager.GetActiveScene().name);
        var time = Game.Get<LoaclTimeManager>();
        // The check is skipped in the last five seconds of a minute, where the fill could already
        // have happened during start.
        if (System.DateTime.Now.Second < 55) Assert.Equal(0, time.year);
        Game.Wait(61);
        Assert.Equal(System.DateTime.Now.Year, time.year);
    }
}
