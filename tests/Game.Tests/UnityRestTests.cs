// Tests of the rules the game relies on among the Unity stand-in's math, assets and platform
// parts (stubs/UnityEngine outside Core/).
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class UnityRestTests
{
    static void Near(float expected, float actual) { Assert.InRange(actual, expected - 1e-3f, expected + 1e-3f); }

    static void Near(Vector3 expected, Vector3 actual)
    {
        Near(expected.x, actual.x); Near(expected.y, actual.y); Near(expected.z, actual.z);
    }

    [Fact]
    public void QuaternionRotatesAndGivesBackItsEulerAngles()
    {
        // Unity is left-handed with y up: a quarter turn about y takes forward to right.
        Near(Vector3.right, Quaternion.Euler(0f, 90f, 0f) * Vector3.forward);
        Near(Vector3.right, Quaternion.AngleAxis(90f, Vector3.up) * Vector3.forward);
        // Order z, x, y: a turn of 90 about z then 90 about x takes right to forward.
        Near(Vector3.forward, Quaternion.Euler(90f, 0f, 90f) * Vector3.right);
        Near(new Vector3(30f, 45f, 60f), Quaternion.Euler(30f, 45f, 60f).eulerAngles);
        Near(new Vector3(350f, 270f, 0f), Quaternion.Euler(-10f, -90f, 0f).eulerAngles);
    }

    [Fact]
    public void VectorAndMathHelpersComputeForReal()
    {
        Near(5f, Vector3.Distance(new Vector3(1f, 2f, 3f), new Vector3(4f, 6f, 3f)));
        Near(new Vector3(2f, 0f, 0f), Vector3.Lerp(Vector3.zero, new Vector3(4f, 0f, 0f), 0.5f));
        Near(new Vector3(4f, 0f, 0f), Vector3.Lerp(Vector3.zero, new Vector3(4f, 0f, 0f), 3f));
        Near(Vector3.forward, Vector3.Cross(Vector3.right, Vector3.up));
        Assert.Equal(2, Mathf.RoundToInt(2.5f));
        Assert.Equal(-2, Mathf.FloorToInt(-1.5f));
        Near(0.25f, Mathf.InverseLerp(10f, 20f, 12.5f));
        for (int i = 0; i < 50; i++)
            Assert.InRange(UnityEngine.Random.Range(0, 3), 0, 2);
    }

    [Fact]
    public void AnimationCurveFollowsItsTangents()
    {
        var flat = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 0f, 0f));
        Near(0.5f, flat.Evaluate(0.5f));
        Near(0.15625f, flat.Evaluate(0.25f));
        Near(1f, flat.Evaluate(2f));
        // RoleAvatarPanel's fast-in curve: slope 2 at the start.
        var fastIn = new AnimationCurve(new Keyframe(0f, 0f, 2f, 2f), new Keyframe(1f, 1f, 0f, 0f));
        Assert.True(fastIn.Evaluate(0.25f) > 0.25f);
    }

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
    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.InRange(actual.x, expected.x - 1e-3f, expected.x + 1e-3f);
        Assert.InRange(actual.y, expected.y - 1e-3f, expected.y + 1e-3f);
        Assert.InRange(actual.z, expected.z - 1e-3f, expected.z + 1e-3f);
    }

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
    public void CameraProjectsBetweenWorldAndScreen()
    {
        UnityEngine.StandIn.Host.Reset();
        var cam = new GameObject("cam").AddComponent<Camera>();
        cam.transform.position = new Vector3(0f, 0f, -10f);
        // Straight ahead lands mid-screen, at its distance.
        Vector3 centre = cam.WorldToScreenPoint(Vector3.zero);
        Near(new Vector3(Screen.width / 2f, Screen.height / 2f, 10f), centre);
        Vector3 p = new Vector3(1f, 2f, 5f);
        Near(p, cam.ScreenToWorldPoint(cam.WorldToScreenPoint(p)));
        Near(new Vector3(0.5f, 0.5f, 10f), cam.WorldToViewportPoint(Vector3.zero));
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
