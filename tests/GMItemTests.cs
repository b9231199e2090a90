/*
 * Runs the dev tools' GM items by their menu paths through Gm, sometimes with a typed input, and
 * checks both the text each item answers with and the state it leaves on the engine objects the
 * test added itself. MainCamera and Cube build the two objects most tests need. Several tests run
 * items in a set order because one item's effect is the next item's starting state. Toggles are
 * often run twice to show they flip a value and then flip it back.
 */
using System;
using ACTSystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The GM items, a group a test, each run by its path on a scene made for it.
/// </summary>
public class GMItemTests : Scene
{
    /// <summary>
    /// Camera.main finds an enabled camera only by the MainCamera tag, so the tag is what makes
    /// this camera the one that the camera items act on.
    /// </summary>
    private static Camera MainCamera()
    {
        var camera = Add<Camera>("Main Camera");
        camera.gameObject.tag = "MainCamera";
        return camera;
    }

    private static MeshRenderer Cube()
    {
        // A primitive cube brings a MeshFilter and a MeshRenderer with a material, which later
        // tests rename, requeue or give a texture.
        return GameObject.CreatePrimitive(PrimitiveType.Cube).GetComponent<MeshRenderer>();
    }

    [Fact]
    public void UIShaderToUnlitTexture()
    {
        // The Text has no material of its own, so before the item runs it reports the shared
        // default UI material; after the item runs, its material must use Unlit/Texture.
        var text = Add<Text>("Text");
        Assert.Contains("# 设置完毕，Unlit/Texture", Gm("图形/UI/切换 UIShader 到 UnlitTex"));
        Assert.Equal("Unlit/Texture", text.material.shader.name);
    }

    [Fact]
    public void OneMaterialForAllMeshesAndBigMeshesBecomeBoxesOfTheirBounds()
    {
        var small = Cube();
        var smallMesh = small.GetComponent<MeshFilter>().sharedMesh;
        var big = Cube();
        // With 200 vertices this renderer's mesh counts as the big one, while the small cube keeps
        // its own mesh, which must still be the same object after simplification.
        big.GetComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new Vector3[200] };
        // Position, rotation and scale are all set so the simplification can be shown to keep
        // position and scale but reset the rotation to zero.
        big.transform.localPosition = new Vector3(1, 2, 3);
        big.transform.localEulerAngles = new Vector3(0, 90, 0);
        big.transform.localScale = new Vector3(2, 4, 6);

        Gm("图形/场景/统一材质（看 Batches 消耗）");
        var mat = small.sharedMaterial;
        Assert.Same(mat, big.sharedMaterial);
        Assert.Equal("Diffuse", mat.shader.name);
        Assert.Equal(1024, mat.mainTexture.width);

        Gm("图形/场景/简化模型（看三角片消耗）");
        // Each of a box's six faces has four vertices of its own, so the box has 24.
        Assert.Equal(24, big.GetComponent<MeshFilter>().sharedMesh.vertexCount);
        Assert.Equal(new Vector3(1, 2, 3), big.transform.localPosition);
        Assert.Equal(Vector3.zero, big.transform.localEulerAngles);
        Assert.Equal(new Vector3(2, 4, 6), big.transform.localScale);
        Assert.Same(smallMesh, small.GetComponent<MeshFilter>().sharedMesh);
    }

    [Fact]
    public void MeshShadersSwitchAndArePrinted()
    {
        var renderer = Cube();
        // The material is named so that the printed line can be matched exactly: one log line of
        // the form "Mat: name, Shader: shader".
        renderer.sharedMaterial.name = "石头";
        Assert.Contains("# 设置完毕，Unlit/Texture", Gm("图形/场景/Shader/切换到 UnlitTex"));
        Assert.Contains("# 设置完毕，Diffuse", Gm("图形/场景/Shader/切换到 Diffuse"));
        Assert.Equal("Diffuse", renderer.sharedMaterial.shader.name);
        Gm("图形/场景/Shader/打印使用到的 Shader");
        Assert.Equal(new[] { "Mat: 石头, Shader: Diffuse" }, Logs);
        Assert.Contains("# 待做，支持检索游戏 Shader", Gm("图形/场景/Shader/切换到指定 Shader"));
    }

    [Fact]
    public void FogLightmapsLightsAndShadows()
    {
        // The input "SetFog 1 0 100" turns fog on with start 0 and end 100, and the mode ends as
        // Linear, the only fog mode that uses start and end distances.
        Assert.Contains("# 设置完毕，当前：True, 0, 100", Gm("图形/场景/光效/设置雾效", "SetFog 1 0 100"));
        Assert.Equal(FogMode.Linear, RenderSettings.fogMode);

        var maps = new[] { new LightmapData() };
        LightmapSettings.lightmaps = maps;
        // The first run turns lightmaps off, and the check item then finds none. The second run
        // turns them on again, and Assert.Same shows that the very array set before is put back
        // rather than a new one.
        Assert.Contains("# Lightmap 已关闭", Gm("图形/场景/光效/打开或关闭 Lightmap"));
        Assert.Contains("# 没有 LightmapDatas", Gm("图形/场景/光效/是否有 LightmapDatas?"));
        Assert.Contains("# Lightmap 已打开", Gm("图形/场景/光效/打开或关闭 Lightmap"));
        Assert.Same(maps, LightmapSettings.lightmaps);

        // Both items look for a Light and answer with an error while the scene has none.
        Assert.Contains("# 错误，没找到 UnityEngine.Light", Gm("图形/场景/光效/光源开关"));
        Assert.Contains("# 错误，没找到 Light 组件", Gm("图形/场景/光效/阴影开关"));
        var light = Add<Light>();
        Assert.Contains("# 当前：False", Gm("图形/场景/光效/光源开关"));
        Assert.False(light.enabled);
        Assert.Contains("# 设置完毕，当前：True", Gm("图形/场景/光效/阴影开关"));
        Assert.Equal(LightShadows.Soft, light.shadows);
    }

    [Fact]
    public void MainCameraFarPlaneAndDepthTexture()
    {
        var camera = MainCamera();
        Assert.Contains("# 当前：150", Gm("图形/场景/设置镜头远截面", "SetFarPlane 150"));
        Assert.Equal(150, camera.farClipPlane);
        // depthTextureMode starts at None, so the first run of the toggle gives Depth and the
        // second gives None again.
        Assert.Contains("# 设置完毕，当前：Depth", Gm("图形/其它/深度贴图开关"));
        Assert.Contains("# 设置完毕，当前：None", Gm("图形/其它/深度贴图开关"));
    }

    [Fact]
    public void ResolutionAntiAliasingTextureLevelAndVSync()
    {
        // The factor 0.5 must leave the screen at 960 by 540.
        Gm("图形/GPU/分辨率 x", "SetResolution 0.5");
        Assert.Equal((960, 540), (Screen.width, Screen.height));
        Assert.Contains("# 设置完毕，当前：4", Gm("图形/GPU/反锯齿质量", "SetAALv 4"));
        Assert.Equal(4, QualitySettings.antiAliasing);
        Assert.Contains("# 设置完毕，当前：1", Gm("图形/GPU/贴图质量", "SetMasterTextureLv 1"));
        // vSyncCount starts at 2 so that the toggle is shown to go from any nonzero value to 0,
        // and then from 0 to 1 rather than back to 2.
        QualitySettings.vSyncCount = 2;
        Assert.Contains("# 当前 vSyncCount：0", Gm("图形/GPU/切换垂直同步"));
        Assert.Contains("# 当前 vSyncCount：1", Gm("图形/GPU/切换垂直同步"));
    }

    [Fact]
    public void DestroyKeepsDevToolsCamerasAndTheRoot()
    {
        var camera = Add<Camera>();
        var light = Add<Light>();
        var weapon = Add<ACTTagWeapon>("Weapon");
        // Of the three Behaviours added, only the Light and the weapon are destroyed, so 2 are
        // counted; the camera and the DevTools instance survive.
        Assert.Contains("# 销毁了 2 个 UnityEngine.Behaviour", Gm("销毁/基础组件/Behaviour"));
        Assert.False(light);
        Assert.False(weapon);
        Assert.True(camera);
        Assert.True(DevTools.DevTools.instance);

        weapon = Add<ACTTagWeapon>("Weapon");
        // The input names the type by its full name. A name that matches no type gives a not-found
        // answer instead.
        Assert.Contains("# 销毁了 1个 ACTSystem.ACTTagWeapon", Gm("销毁/自定义类型", "Destory ACTSystem.ACTTagWeapon"));
        Assert.False(weapon);
        Assert.Contains("# 找不到类型 ACTSystem.无", Gm("销毁/自定义类型", "Destory ACTSystem.无"));

        // Once every GameObject has been destroyed, only the DevTools and GMPanel objects remain.
        Assert.Contains("# 销毁了 4个 GameObject", Step("click 销毁/...", "click 基础组件/...", "click GameObject"));
        Assert.False(camera);
        Assert.Equal(new[] { DevTools.DevTools.instance.gameObject, DevTools.GMPanel.instance.gameObject }, UnityEngine.Object.FindObjectsOfType<GameObject>());

        Player.Restart();
        var cube = Cube();
        Assert.Contains("# 销毁了 1个 GameObject", Gm("销毁/基础组件/GameObject"));
        Assert.False(cube);
    }

    [Fact]
    public void GCUnloadUnusedAssetsAndVertexColours()
    {
        var cube = Cube();
        // The used texture is reached through the cube's material, so UnloadUnusedAssets keeps it.
        // The unused texture has no referrer and is destroyed.
        var used = new Texture2D(4, 4);
        cube.sharedMaterial.mainTexture = used;
        var unused = new Texture2D(4, 4);
        Assert.Contains("# 执行完毕", Gm("内存/GC 一下"));
        Gm("内存/UnloadUnuseAsset");
        Assert.True(used);
        Assert.False(unused);

        var mesh = cube.GetComponent<MeshFilter>().sharedMesh;
        // The 24 colours give the shrink item something to drop; afterwards colors is null.
        mesh.colors = new Color[24];
        Gm("内存/缩减 CombineMesh 大小");
        Assert.Null(mesh.colors);
    }

    [Fact]
    public void CountsCanvasReportAndUpdateMethods()
    {
        Cube();
        Cube();
        Assert.Contains("# MeshRenderer 个数：2", Gm("统计/组件统计/3D 渲染/MeshRenderer"));

        var canvas = Add<Canvas>("UI");
        // The canvas gets one active image and one inactive image, and the report shows this as
        // "1/2".
        foreach (var active in new[] { true, false })
        {
            var image = new GameObject("Image");
            image.AddComponent<CanvasRenderer>();
            image.transform.SetParent(canvas.transform);
            image.SetActive(active);
        }
        Assert.Contains("Canvas UI\n   Renderer: 1/2\n", Gm("统计/业务统计/Canvas 信息"));

        // With only this ACTTagWeapon added, the Update total is 1.
        Add<ACTTagWeapon>();
        Assert.Contains("# 总计 1 个", Gm("统计/业务统计/MonoBehaviour.Update 数"));
    }

    [Fact]
    public void ClearPlayerPrefsAndPrintGraphicsAndSystemInformation()
    {
        PlayerPrefs.SetInt("x", 1);
        Gm("其它/清理 PlayerPrefs");
        Assert.Equal(0, PlayerPrefs.GetInt("x", 0));

        Assert.Contains("\ngraphicsDeviceName: Null Device\n", Gm("其它/打印显卡信息"));
        Assert.Contains("graphicsDeviceName: Null Device\n", Assert.Single(Logs));
        // The processor count must equal Environment.ProcessorCount on the machine that runs the
        // test.
        Assert.Contains("SystemInfo.processorCount: " + Environment.ProcessorCount + "\n", Gm("其它/打印系统信息"));
    }

    [Fact]
    public void CameraSwitches()
    {
        var main = MainCamera();
        var ui = Add<Camera>("UICamera");
        ui.orthographic = true;
        // This runs before RTCamera exists, so the failure shows that the orthographic UI camera
        // alone is not taken for an RT camera.
        Assert.Contains("# 错误，没找到 RT Camera", Gm("性能/镜头开关/RT 镜头"));
        var rt = Add<Camera>("RTCamera");
        rt.orthographic = true;
        rt.targetTexture = new RenderTexture(64, 64, 16);

        Assert.Contains("# 当前：False", Gm("性能/镜头开关/UI 镜头"));
        Assert.False(ui.enabled);
        Assert.True(rt.enabled);
        Assert.Contains("# 当前：False", Gm("性能/镜头开关/RT 镜头"));
        Assert.False(rt.enabled);
        Assert.Contains("# 当前，Main Camera,False", Gm("性能/镜头开关/MainCamera"));
        // Without the tag, Camera.main finds nothing, so the item answers with an error.
        main.gameObject.tag = "Untagged";
        Assert.Contains("# 错误，找不到 MainCamera", Gm("性能/镜头开关/MainCamera"));
    }

    [Fact]
    public void RendererSwitchesAndMeshRenderersByQueueRange()
    {
        var opaque = Cube();
        var glass = Cube();
        // Only the glass material falls inside [3000, 3999]; the opaque cube's default queue of
        // 2000 does not, so the Transparent switch turns off only the glass. The Renderer switch
        // then turns off both renderers.
        glass.sharedMaterial.renderQueue = 3000;
        Assert.Contains("# Q[3000, 3999] 1 个，当前 False", Gm("性能/3D 渲染开关/MeshQueue/Transparent", "Queue 3000 3999"));
        Assert.False(glass.enabled);
        Assert.True(opaque.enabled);
        Assert.Contains("# 当前 False，总计 2个", Gm("性能/3D 渲染开关/Renderer"));
        Assert.False(opaque.enabled);
    }

    [Fact]
    public void AnimationSwitchesSkinningBlendWeightsAndCullingMode()
    {
        var animator = Add<Animator>();
        var animation = Add<Animation>();
        var skin = Add<SkinnedMeshRenderer>();
        Assert.Contains("# 当前 False，总计 1个", Gm("性能/动作/Animator 开关"));
        Assert.False(animator.enabled);
        Gm("性能/动作/Animation 开关");
        Assert.False(animation.enabled);
        Assert.Contains("# 当前：True", Gm("性能/动作/蒙皮离屏更新开关"));
        Assert.True(skin.updateWhenOffscreen);

        // Input 4 gives FourBones and sets the skin to Bone4. Input 3 is rejected, so the quality
        // stays at Bone4. Input 2 for the cull mode is CullCompletely.
        Assert.Contains("# 设置完毕，当前：FourBones", Gm("性能/动作/设置 BlendWeights Bones", "SetBlendWeightsBones 4"));
        Assert.Equal(SkinQuality.Bone4, skin.quality);
        Assert.Contains("# 错误输入值，只允许 1，2，4", Gm("性能/动作/设置 BlendWeights Bones", "SetBlendWeightsBones 3"));
        Assert.Equal(SkinQuality.Bone4, skin.quality);
        Assert.Contains("# 设置完毕，当前：CullCompletely", Gm("性能/动作/设置 Animator 裁剪模式", "SetAnimatorCullMode 2"));
        Assert.Equal(AnimatorCullingMode.CullCompletely, animator.cullingMode);
    }

    [Fact]
    public void SplitAndRestoreCanvasesAndUISwitches()
    {
        // This runs before any Graphic exists, so the item answers that it found none.
        Assert.Contains("# 没找到任何 Graphic", Gm("性能/UI/RaycastTarget 开关"));
        var canvas = Add<Canvas>("UI");
        canvas.gameObject.layer = 5;
        var raycaster = canvas.gameObject.AddComponent<GraphicRaycaster>();
        var panel = new GameObject("Panel");
        panel.transform.SetParent(canvas.transform);
        for (var i = 0; i < 50; i++)
            new GameObject("Image", typeof(CanvasRenderer)).transform.SetParent(panel.transform);
        var label = new GameObject("Label", typeof(CanvasRenderer));
        var text = label.AddComponent<Text>();
        label.transform.SetParent(canvas.transform);

        // After the split, the panel carries the canvas's layer 5 and the label has its own
        // Canvas. The restore removes every added Canvas but keeps the original.
        Gm("性能/UI/拆分 Canvas");
        Assert.Equal(5, panel.layer);
        Assert.NotNull(label.GetComponent<Canvas>());
        Gm("性能/UI/恢复 Canvas");
        Assert.Null(panel.GetComponent<Canvas>());
        Assert.Null(label.GetComponent<Canvas>());
        Assert.True(canvas);

        // Once the panel is a Canvas itself and has a 51st image, the split gives the label no
        // Canvas but gives the panel's first image one.
        panel.AddComponent<Canvas>();
        new GameObject("Image", typeof(CanvasRenderer)).transform.SetParent(panel.transform);
        Gm("性能/UI/拆分 Canvas");
        Assert.Null(label.GetComponent<Canvas>());
        Assert.NotNull(panel.transform.GetChild(0).GetComponent<Canvas>());
        Gm("性能/UI/恢复 Canvas");

        Assert.Contains("# 当前 False，总计 1个", Gm("性能/UI/Text 开关"));
        Assert.False(text.enabled);
        Gm("性能/UI/GraphicRaycaster 开关");
        Assert.False(raycaster.enabled);
        Assert.Contains("# 当前 False，共 1 个", Gm("性能/UI/RaycastTarget 开关"));
        Assert.False(text.raycastTarget);
    }

    [Fact]
    public void CastCostMeasuresHitTheCollidersOfTheDefaultLayers()
    {
        // The collider sits on layer 0, which DefaultRaycastLayers includes, and every cast or
        // overlap hits it. So 100 Raycasts, 100 SphereCasts or 100 overlaps each give a count of
        // 100.
        Add<MeshCollider>();
        Assert.Matches(@"# \n?测量完毕，射中 100，用时：\d", Gm("性能/物理/测量 Raycast 消耗", "Raycast 100 1000 All=1"));
        Assert.Matches(@"# \n?测量完毕，射中 100，用时：\d", Gm("性能/物理/测量 Sphereast 消耗", "Sphereast 100 0.25 1000 All=0"));
        Assert.Matches(@"# \n?测量完毕，相交 100，用时：\d", Gm("性能/物理/测量 OverlapSphere 消耗", "OverlapSphere 100 0.5"));
    }

    [Fact]
    public void OcclusionCullingAndAudioSources()
    {
        Assert.Contains("# 错误，找不到 Camera.main", Gm("性能/其它/遮挡剔除开关"));
        MainCamera();
        // The item reads Camera.main, yet this second camera ends with occlusion culling off as
        // well.
        var other = Add<Camera>();
        Assert.Contains("# 当前：False", Gm("性能/其它/遮挡剔除开关"));
        Assert.False(other.useOcclusionCulling);
        Assert.Contains("# 错误，没找到 UnityEngine.AudioSource", Gm("性能/其它/AudioSource"));
        var audio = Add<AudioSource>();
        Assert.Contains("# 当前 False，总计 1个", Gm("性能/其它/AudioSource"));
        Assert.False(audio.enabled);
    }
}
