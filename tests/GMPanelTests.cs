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
        Step("key PageUp", "click 其它/...", "click 分辨率/...", "click 0.5");
        Assert.Equal((960, 540), (Screen.width, Screen.height));

        Step("click 返回", "click 帧率/...", "click 不限帧率");
        Assert.Equal(-1, Application.targetFrameRate);
        Assert.Contains("# 设置成功，当前帧率：60", Step("click 帧率 60"));
        Assert.Equal(60, Application.targetFrameRate);
    }

    [Fact]
    public void TrueColourLogNamesOnlyRGBA32AndRGB24Textures()
    {
        new Texture2D(8, 8) { name = "rgba" };
        new Texture2D(8, 8, TextureFormat.RGB24, false) { name = "rgb" };
        new Texture2D(8, 8, TextureFormat.DXT1, false) { name = "dxt" };
        Gm("内存/打印真彩色纹理");
        Assert.Equal(new[] { "rgba, RGBA32, 8*8", "rgb, RGB24, 8*8" }, Logs);
    }
}
