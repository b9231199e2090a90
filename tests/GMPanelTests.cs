/*
 * Drives the GM panel through Step strings of key presses, clicks, typed text and drags, and
 * checks the screen text they return. Gm runs an item directly by its path. The panel's last
 * inputs and its dragged position outlive Player.Restart, and the tests create a new panel with
 * DevTools.Create afterwards.
 */
using System.Linq;
using DevTools;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class GMPanelTests : Scene
{
    [Fact]
    public void PresetItemsSetTheirValuesAtTheirClick()
    {
        // A preset item sets its value as soon as it is clicked; no Execute click is needed.
        Step("key PageUp", "click 其它/...", "click 分辨率/...", "click 0.5");
        Assert.Equal((960, 540), (Screen.width, Screen.height));

        Step("click 返回", "click 帧率/...", "click 不限帧率");
        // -1 is Unity's value for no fixed frame-rate target.
        Assert.Equal(-1, Application.targetFrameRate);
        Assert.Contains("# 设置成功，当前帧率：60", Step("click 帧率 60"));
        Assert.Equal(60, Application.targetFrameRate);
    }

    [Fact]
    public void TrueColourLogNamesOnlyRGBA32AndRGB24Textures()
    {
        // The log lists only RGBA32 and RGB24 textures, in the order they were created, as "name,
        // format, width*height"; the DXT1 texture is left out.
        new Texture2D(8, 8) { name = "rgba" };
        new Texture2D(8, 8, TextureFormat.RGB24, false) { name = "rgb" };
        new Texture2D(8, 8, TextureFormat.DXT1, false) { name = "dxt" };
        Gm("内存/打印真彩色纹理");
        Assert.Equal(new[] { "rgba, RGBA32, 8*8", "rgb, RGB24, 8*8" }, Logs);
    }
}

public class GMPanelBrowseTests : Scene
{
    [Fact]
    public void ChildMenusThenItemsAndReturnGoesUpOneLevel()
    {
        // Child menus are listed first and the panel buttons last.
        Assert.Contains("[性能/...]\n[统计/...]\n[销毁/...]\n[图形/...]\n[内存/...]\n[其它/...]\n[收起] [全屏] [关闭] [返回]", Step("key PageUp"));
        Assert.Contains(" [执行]\n[UI/...]\n[场景/...]\n[GPU/...]\n[其它/...]\n[收起]", Step("click 图形/..."));
        Assert.Contains("[深度贴图开关]", Step("click 其它/..."));
        Assert.Contains("[UI/...]", Step("click 返回"));
        Assert.Contains("[性能/...]", Step("click 返回"));
    }

    [Fact]
    public void AChosenItemFillsTheInputAndRunsWithTheEditedInput()
    {
        Assert.Contains("SetTargetFrameRate 30 [执行]", Step("key PageUp", "click 其它/...", "click 帧率/...", "click 设置帧率"));
        // The typed text replaces the filled-in input, and the answer line starts with a number.
        Assert.Matches(@"\n\d+# 设置成功，当前帧率：45\n", Step("type SetTargetFrameRate 45", "click 执行"));
        Assert.Equal(45, Application.targetFrameRate);

        Step("click 返回", "click 返回", "click 性能/...", "click 物理/...", "click 设置物理更新时间", "type SetFixedDeltaTime 0.05");
        Assert.Matches(@"\n\d+# 执行完毕\n", Step("click 执行"));
        Assert.Equal(0.05f, Time.fixedDeltaTime);
    }

    [Fact]
    public void TheInputLastRunIsOfferedAgainAfterARestart()
    {
        // After the restart, the item offers the 45 that last ran rather than its preset 30.
        Step("key PageUp", "click 其它/...", "click 帧率/...", "click 设置帧率", "type SetTargetFrameRate 45", "click 执行");
        Player.Restart();
        DevTools.DevTools.Create();
        Assert.Contains("SetTargetFrameRate 45 [执行]", Step("key PageUp", "click 其它/...", "click 帧率/...", "click 设置帧率"));
    }

    [Fact]
    public void TextRunWithNoItemChosenGoesToSendNetMsg()
    {
        // With no item chosen, the text goes to the network message path, which answers that it is
        // not implemented. Empty text asks for a GM command instead.
        Assert.Matches(@"\d+# \n未实现网络消息发送命令", Step("key PageUp", "type hello", "click 执行"));
        Assert.Contains(" [执行]\n请输入 GM 指令\n", Step("type ", "click 执行"));

        // An item chosen in a menu is no longer chosen once the panel returns from that menu.
        PlayerPrefs.SetInt("keep", 1);
        Step("click 其它/...", "click 帧率/...", "click 设置帧率", "click 返回", "type hello");
        Assert.Contains("未实现网络消息发送命令", Step("click 执行"));
        Assert.Equal(1, PlayerPrefs.GetInt("keep", 0));
    }

    [Fact]
    public void ShrinkFullScreenAndCloseKeepTheEventSystemOnOnlyWhileThePanelIsOutOfTheWay()
    {
        // The EventSystem is off while the panel is open and on while the panel is shrunk or
        // closed.
        var events = Add<EventSystem>("EventSystem");
        Step("key PageUp");
        Assert.False(events.enabled);
        Assert.Equal("[展开]", Step("click 收起"));
        Assert.True(events.enabled);
        Assert.Contains("[收起] [全屏]", Step("click 展开"));
        Assert.False(events.enabled);
        Assert.Contains("[收起] [小屏]", Step("click 全屏"));
        Assert.Contains("[收起] [全屏]", Step("click 小屏"));
        Assert.Equal("", Step("click 关闭"));
        Assert.True(events.enabled);
    }

    [Fact]
    public void TheDraggedPositionIsRestoredAtTheNextStartKeptOnTheScreen()
    {
        Assert.Contains("GM 面板 (100, 50)", Step("key PageUp", "drag 100 50"));
        Player.Restart();
        DevTools.DevTools.Create();
        Assert.Contains("GM 面板 (100, 50)", Step("key PageUp"));
        Step("drag 100 70");
        Player.Restart();
        DevTools.DevTools.Create();
        Assert.Contains("GM 面板 (100, 70)", Step("key PageUp"));
        // A drag far off the screen comes back at the next start clamped to 1920 by 1080.
        Step("drag 5000 3000");
        Player.Restart();
        DevTools.DevTools.Create();
        Assert.Contains("GM 面板 (1920, 1080)", Step("key PageUp"));
    }

    [Fact]
    public void AddGMItemRegistersUnderItsMenusAndAnItemsGuiShowsUntilReturn()
    {
        var ran = "";
        GMPanel.instance.AddGMItem("测试/子/甲", () => ran += "甲", "甲 1");
        // An item with a GUI callback shows that GUI under its input until Return is clicked.
        GMPanel.instance.AddGMItem("测试/子/乙", () => ran += "乙", "乙 1", () => GUILayout.Label("乙的界面"));
        Assert.Contains(" [执行]\n[子/...]\n[收起]", Step("key PageUp", "click 测试/..."));
        Assert.Contains("[甲]\n[乙]", Step("click 子/..."));

        var screen = Step("click 乙");
        Assert.Contains("乙 1 [执行]\n乙的界面\n[收起]", screen);
        Step("click 执行");
        Assert.Equal("乙", ran);
        Assert.Contains("[甲]\n[乙]", Step("click 返回"));
    }

    [Fact]
    public void ExecuteGMItemRunsAnItemByItsPathAndAnswersForAnUnknownOne()
    {
        Application.targetFrameRate = 20;
        Assert.Matches(@"\n\d+# 当前：20\n", Gm("其它/帧率/当前帧率"));
        Assert.Contains("\n执行失败，没找到对应 GM 项目：其它/无/项\n", Gm("其它/无/项"));
        Assert.Contains("\n执行失败，其它 中没有 无 子项\n", Gm("其它/无"));
        // Both failures are logged as well as answered, in the order they happened.
        Assert.Equal(new[] { "执行失败，没找到对应 GM 项目：其它/无/项", "执行失败，其它 中没有 无 子项" }, Logs);
    }
}
