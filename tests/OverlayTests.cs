/*
 * Tests the DevTools overlay as shown through Step. Insert, Home, PageUp and Delete toggle the
 * overlay, the message panel, the GM panel and the performance view. On a mobile platform, holding
 * two fingers toggles the overlay. The overlay's shown state outlives a restart.
 */
using System;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class OverlayTests : Scene
{
    [Fact]
    public void CreateMakesOneOverlay()
    {
        DevTools.DevTools.Create();
        Assert.Single(UnityEngine.Object.FindObjectsOfType<DevTools.DevTools>());
    }

    [Fact]
    public void InsertShowsAndHidesTheOverlayAndTheChoiceSurvivesARestart()
    {
        Assert.DoesNotContain("[DevTools]", Step(""));
        Assert.Contains("[DevTools]", Step("key Insert"));
        Player.Restart();
        DevTools.DevTools.Create();
        Assert.Contains("[DevTools]", Step(""));
        Assert.DoesNotContain("[DevTools]", Step("key Insert"));
    }

    [Fact]
    public void TwoFingersHeldForASecondToggleOnceOnAMobilePlatform()
    {
        // With the platform set to Android, a hold of two touches toggles the overlay. A hold of
        // 600 ms does nothing, and a hold past one second toggles it only once.
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", "Android");
        Step("touch 2");
        Thread.Sleep(600);
        Assert.DoesNotContain("[DevTools]", Step("touch 1"));
        Step("touch 2");
        Thread.Sleep(1100);
        Assert.Contains("[DevTools]", Step(""));
        Thread.Sleep(1100);
        Assert.Contains("[DevTools]", Step(""));
    }

    [Fact]
    public void TheButtonOpensSubItemsWithTheEventSystemOffUntilOneIsClicked()
    {
        var events = Add<EventSystem>("EventSystem");
        Assert.Contains("[DevTools] [GM 面板] [性能视图]", Step("key Insert", "click DevTools"));
        Assert.False(events.enabled);

        var screen = Step("click 性能视图");
        Assert.Contains("性能视图 (", screen);
        Assert.DoesNotContain("[性能视图]", screen);
        Assert.True(events.enabled);

        screen = Step("click DevTools", "click GM 面板");
        Assert.Contains("GM 面板 (0, 0)", screen);
        Assert.DoesNotContain("[GM 面板]", screen);
    }

    [Fact]
    public void HomeShowsTheLoggedMessagesOldestFirst()
    {
        Step("key Home");
        Debug.Log("一");
        Debug.LogError("二");
        Assert.Contains("消息面板 (0, 0)\nLog: 一\nError: 二", Step(""));
        Assert.DoesNotContain("消息面板", Step("key Home"));
    }

    [Fact]
    public void PageUpShowsAndHidesTheGMPanel()
    {
        Assert.Contains("GM 面板 (0, 0)", Step("key PageUp"));
        Assert.DoesNotContain("GM 面板", Step("key PageUp"));
    }

    [Fact]
    public void DeleteShowsTheFrameRateAndTheFrameTimes()
    {
        Step("key Delete");
        // After 50 ms of sleep, the frame time must read at least 50.0 ms, as the pattern's 50 to
        // 99 or three digits require.
        Thread.Sleep(50);
        var screen = Step("");
        Assert.Matches(@"性能视图 \(0, 300\)\n帧率：\d+\.\d\n帧时间（毫秒）：.*\b([5-9]\d|\d{3,})\.\d ", screen);
        Assert.DoesNotContain("性能视图", Step("key Delete"));
    }
}
