// Tests of the rules the game relies on among the Unity stand-in's asset and platform parts
// (stubs/UnityEngine outside Core/): WWW, the Android bridge.
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class UnityRestTests
{
    static void WaitDone(WWW www)
    {
        var watch = Stopwatch.StartNew();
        while (www.keepWaiting && watch.ElapsedMilliseconds < 5000)
            Thread.Sleep(5);
        Assert.True(www.isDone);
    }

    [Fact]
    public void WWWReadsFileAndApkAssetUrls()
    {
        string dir = Path.Combine(Path.GetTempPath(), "unityrest-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(dir, "assets", "Config"));
        try
        {
            File.WriteAllText(Path.Combine(dir, "assets", "Config", "a.txt"), "\uFEFFhello");
            var file = new WWW("file://" + Path.Combine(dir, "assets", "Config", "a.txt"));
            WaitDone(file);
            Assert.Null(file.error);
            Assert.Equal("hello", file.text);

            var jar = new WWW("jar:file://" + dir + "!/assets/Config/a.txt");
            WaitDone(jar);
            Assert.Equal("hello", jar.text);

            var missing = new WWW("file://" + Path.Combine(dir, "none.txt"));
            WaitDone(missing);
            Assert.NotNull(missing.error);
            Assert.Null(missing.assetBundle);
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }
}

// Rules that need the frame loop (global host state).
[Collection("Host")]
public class UnityRestHostTests
{
    class SdkProbe : MonoBehaviour
    {
        public string got;
        void InitSDKComplete(string arg) { got = "init:" + arg; }
        void PayResult(string arg) { got = "pay:" + arg; }
    }

    class Loader : MonoBehaviour
    {
        public string text;
        public IEnumerator Load(string url)
        {
            WWW www = new WWW(url);
            yield return www;
            text = www.text;
        }
    }

    [Fact]
    public void AndroidBridgeAnswersFromSettingsAndCallsBackByName()
    {
        UnityEngine.StandIn.Host.Reset();
        var probe = new GameObject("SDKInterface").AddComponent<SdkProbe>();
        using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (var activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            Assert.Equal(9999, activity.Call<int>("GetPlatform"));
            UnityEngine.StandIn.Settings.Values["GetPlatform"] = "1";
            try { Assert.Equal(1, activity.Call<int>("GetPlatform")); }
            finally { UnityEngine.StandIn.Settings.Values.Remove("GetPlatform"); }

            activity.Call("SDKInit");
            Assert.Null(probe.got);
            UnityEngine.StandIn.Host.Run(2);
            Assert.Equal("init:", probe.got);

            // Payment answers unpaid: PAY_RESULT_FAIL (2), packed as count, length, value.
            activity.Call("SDKPay", "1", "name", "desc");
            UnityEngine.StandIn.Host.Run(2);
            Assert.Equal("pay:0100012", probe.got);
        }
    }

    [Fact]
    public void CoroutineWaitingOnWWWResumesWhenDoneAndAnimatorStateEnds()
    {
        UnityEngine.StandIn.Host.Reset();
        string file = Path.GetTempFileName();
        try
        {
            File.WriteAllText(file, "data");
            var go = new GameObject("loader");
            var loader = go.AddComponent<Loader>();
            loader.StartCoroutine(loader.Load("file://" + file));
            var watch = Stopwatch.StartNew();
            while (loader.text == null && watch.ElapsedMilliseconds < 5000)
            {
                UnityEngine.StandIn.Host.Step();
                Thread.Sleep(1);
            }
            Assert.Equal("data", loader.text);

            // The APK's art is not written: a missing bundle reads empty, its main asset a placeholder prefab.
            var art = new WWW("jar:file://" + Path.GetDirectoryName(file) + "!/assets/UI/NoSuchPanel.gui");
            while (art.keepWaiting && watch.ElapsedMilliseconds < 5000)
                Thread.Sleep(1);
            Assert.Null(art.error);
            Assert.Equal("NoSuchPanel", ((GameObject)art.assetBundle.mainAsset).name);

            // No clips here: a state lasts one second of game time (AnimatorStateLength).
            var animator = go.AddComponent<Animator>();
            animator.Play("attack", 0, 0f);
            UnityEngine.StandIn.Host.Step(0.5f);
            Assert.True(animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f);
            UnityEngine.StandIn.Host.Step(0.6f);
            AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
            Assert.True(state.IsName("attack") && state.normalizedTime >= 1f);
        }
        finally
        {
            File.Delete(file);
        }
    }
}
