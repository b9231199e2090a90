/*
 * Checks, in the fresh scene Scene's constructor builds, that SDKMgr forwards a log to the Android
 * activity only when UNITY_PLATFORM is Android, and that several components keep the state they
 * were given.
 */
using System;
using System.IO;
using ACTSystem;
using RootMotion.FinalIK;
using UnityEngine;
using Xunit;

public class PartsTests : Scene
{
    [Fact]
    public void PostLogReachesTheActivityOnAndroidOnly()
    {
        var output = new StringWriter();
        var stdout = Console.Out;
        // Console output is captured so the forwarded call can be read back as text.
        Console.SetOut(output);
        try
        {
            Environment.SetEnvironmentVariable("UNITY_PLATFORM", "Android");
            SDKMgr.Instance.PostLog("你好");
            // With the variable cleared, this second post must print nothing, as the assertion
            // expects.
            Environment.SetEnvironmentVariable("UNITY_PLATFORM", null);
            SDKMgr.Instance.PostLog("elsewhere");
        }
        finally
        {
            // Restoring stdout in finally keeps later tests writing to the real console even if
            // PostLog throws.
            Console.SetOut(stdout);
        }
        Assert.Equal("com.unity3d.player.UnityPlayer.currentActivity.PostLog(你好)\n", output.ToString());
    }

    [Fact]
    public void ComponentsHoldTheirSolversWeaponIdAndShadingSettings()
    {
        var go = new GameObject("Character");
        // Reflection reads each component's public solver field, whatever its type, and compares
        // it with GetIKSolver.
        foreach (var ik in new IK[] { go.AddComponent<AimIK>(), go.AddComponent<CCDIK>(), go.AddComponent<FABRIK>(), go.AddComponent<FABRIKRoot>() })
            Assert.Same(ik.GetType().GetField("solver").GetValue(ik), ik.GetIKSolver());

        go.AddComponent<ACTTagWeapon>().WeaponID = 7;
        Assert.Equal(7, UnityEngine.Object.FindObjectOfType<ACTTagWeapon>().WeaponID);

        var shading = go.AddComponent<CharacterSelfShading>();
        shading.FlowUVSpace = CharacterSelfShading.eFLOWUVSPACE.SCREENSPACE;
        Assert.Same(shading, go.GetComponent<CharacterSelfShading>());
        // StoneContrast is never set here, so this checks its default.
        Assert.Equal(1, shading.StoneContrast);
    }
}
