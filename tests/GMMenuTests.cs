/*
 * Tests GMMenu on its own. A child menu is made only once per name, and items run by a
 * slash-separated path. The input an item last ran with is kept in PlayerPrefs under its path and
 * comes back as the item's default when the item is added again.
 */
using DevTools;
using UnityEngine;
using Xunit;

public class GMMenuTests : Scene
{
    [Fact]
    public void AChildMenuOfANameIsMadeOnce()
    {
        var root = new GMMenu();
        var a = root.AddChildMenuIfNeed("A");
        Assert.Same(a, root.AddChildMenuIfNeed("A"));
        Assert.Single(root.childMenus);
    }

    [Fact]
    public void RunsByPathAndAnswersForAMissingMenuOrItem()
    {
        var ran = "";
        var root = new GMMenu();
        root.AddChildMenuIfNeed("A").AddChildMenuIfNeed("B").AddGMItem("A/B/Go", "Go", () => ran += "Go", "x", null);
        root.AddGMItem("Top", "Top", () => ran += "Top", null, null);

        Assert.Null(root.ExecuteGMItemByPath("A/B/Go"));
        Assert.Null(root.ExecuteGMItemByPath("Top"));
        Assert.Equal("GoTop", ran);
        // A missing menu gives an answer with the whole path; a missing last part names the menu
        // that was searched.
        Assert.Equal("执行失败，没找到对应 GM 项目：A/C/Go", root.ExecuteGMItemByPath("A/C/Go"));
        Assert.Equal("执行失败，B 中没有 Stop 子项", root.ExecuteGMItemByPath("A/B/Stop"));
    }

    [Fact]
    public void TheInputRunWithAnItemIsSavedForIt()
    {
        var menu = new GMMenu();
        menu.AddGMItem("M/Go", "Go", () => { }, "Go 1", null);
        Assert.Equal("Go 1", menu.gmItems[0].defaultInput);

        menu.ExecuteGMItem(0, "Go 2");
        Assert.Equal("Go 2", PlayerPrefs.GetString("GMItem_M/Go", ""));
        var again = new GMMenu();
        again.AddGMItem("M/Go", "Go", () => { }, "Go 1", null);
        Assert.Equal("Go 2", again.gmItems[0].defaultInput);
    }
}
