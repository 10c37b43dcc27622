using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The Unity stand-in's core rules the game relies on: lifecycle, Unity null, coroutines,
// Instantiate, Transform paths and placeholder prefabs.
[Collection("Host")]
public class UnityCoreTests
{
    public UnityCoreTests() { Host.Reset(); }

    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).sqrMagnitude < 1e-8f, "expected " + expected + ", got " + actual);
    }

    class CoreRecorder : MonoBehaviour
    {
        public static List<string> log = new List<string>();
        void Awake() { log.Add("Awake"); }
        void OnEnable() { log.Add("OnEnable"); }
        void Start() { log.Add("Start"); }
        void Update() { log.Add("Update"); }
        void LateUpdate() { log.Add("LateUpdate"); }
        void OnDisable() { log.Add("OnDisable"); }
        void OnDestroy() { log.Add("OnDestroy"); }
        void OnLevelWasLoaded(int level) { log.Add("Loaded" + level); }
    }

    [Fact]
    public void LifecycleRunsInOrderAndDestroyedObjectsAreNull()
    {
        CoreRecorder.log.Clear();
        var go = new GameObject("rec");
        go.SetActive(false);
        var rec = go.AddComponent<CoreRecorder>();
        Assert.Empty(CoreRecorder.log);
        go.SetActive(true);
        Host.Step();
        go.SetActive(false);
        go.SetActive(true);
        Object.Destroy(go);
        Assert.True(go != null);
        Host.Step();
        Assert.Equal(new[] { "Awake", "OnEnable", "Start", "Update", "LateUpdate", "OnDisable", "OnEnable",
            "Update", "LateUpdate", "OnDisable", "OnDestroy" }, CoreRecorder.log);
        Assert.True(go == null);
        Assert.False(rec);
        Assert.Null(GameObject.Find("rec"));
    }

    class CoreRoutines : MonoBehaviour
    {
        public List<string> log = new List<string>();
        public IEnumerator Outer()
        {
            log.Add("begin");
            yield return null;
            log.Add("frame");
            yield return new WaitForSeconds(1f);
            log.Add("waited");
            yield return Inner();
            yield return StartCoroutine(Inner());
            log.Add("end");
        }
        IEnumerator Inner()
        {
            yield return null;
            log.Add("inner");
        }
        void Tick() { log.Add("tick"); }
    }

    [Fact]
    public void CoroutinesAndInvokesResumeWithTheFrames()
    {
        var r = new GameObject("r").AddComponent<CoreRoutines>();
        r.StartCoroutine(r.Outer());
        r.InvokeRepeating("Tick", 0.6f, 1f);
        Assert.Equal(new[] { "begin" }, r.log);
        Host.Step(0.5f);
        Assert.Equal(new[] { "begin", "frame" }, r.log);
        Host.Step(0.5f);
        Assert.Equal(new[] { "begin", "frame", "tick" }, r.log);
        Host.Step(0.5f);
        Host.Step(0.5f);
        Host.Step(0.5f);
        Assert.Equal(new[] { "begin", "frame", "tick", "waited", "inner", "tick", "inner", "end" }, r.log);
        r.CancelInvoke();
        Assert.False(r.IsInvoking("Tick"));
    }

    class CoreHolder : MonoBehaviour
    {
        public Transform child;
        public GameObject outside;
        public CoreHolder[] holders;
        public int count;
        bool awoken;
        void Awake() { awoken = true; }
        public bool Awoken { get { return awoken; } }
    }

    [Fact]
    public void InstantiateClonesTheHierarchyAndRemapsReferences()
    {
        var outside = new GameObject("outside");
        var root = new GameObject("root");
        var child = new GameObject("b");
        child.transform.SetParent(root.transform);
        child.transform.localPosition = new Vector3(1f, 0f, 0f);
        var holder = root.AddComponent<CoreHolder>();
        holder.child = child.transform;
        holder.outside = outside;
        holder.holders = new[] { holder };
        holder.count = 7;

        var clone = (CoreHolder)Object.Instantiate(holder, new Vector3(10f, 0f, 0f), Quaternion.identity);
        Assert.Equal("root(Clone)", clone.name);
        Assert.Equal(7, clone.count);
        Assert.True(clone.Awoken);
        Assert.Same(clone.transform.Find("b"), clone.child);
        Assert.Same(outside, clone.outside);
        Assert.Same(clone, clone.holders[0]);
        Near(new Vector3(11f, 0f, 0f), clone.child.position);
        Assert.Same(holder.child, child.transform);
    }

    [Fact]
    public void TransformFindsPathsAndComputesWorldPositions()
    {
        var a = new GameObject("a");
        var b = new GameObject("b");
        var c = new GameObject("c");
        b.transform.parent = a.transform;
        c.transform.parent = b.transform;
        Assert.Same(c.transform, a.transform.Find("b/c"));
        Assert.Null(a.transform.Find("b/x"));
        Assert.Same(c, GameObject.Find("a/b/c"));

        a.transform.position = new Vector3(1f, 2f, 3f);
        a.transform.localScale = new Vector3(2f, 2f, 2f);
        a.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        b.transform.localPosition = new Vector3(1f, 0f, 0f);
        Near(new Vector3(1f, 2f, 1f), b.transform.position);
        Near(new Vector3(1f, 0f, 0f), a.transform.InverseTransformPoint(b.transform.position));
        c.transform.SetParent(null, true);
        Near(new Vector3(1f, 2f, 1f), c.transform.position);
        Near(new Vector3(2f, 2f, 2f), c.transform.localScale);
    }

    class CoreTestPanel : MonoBehaviour
    {
    }

    class CorePart : MonoBehaviour
    {
    }

    [Fact]
    public void PlaceholderPrefabCarriesItsClassAndGrowsWhatIsAskedFor()
    {
        var prefab = Resources.Load("UI/coretestpanel.gui") as GameObject;
        Assert.NotNull(prefab.GetComponent<CoreTestPanel>());
        var panel = (GameObject)Object.Instantiate(prefab);
        Transform grown = panel.transform.Find("Box/Label");
        Assert.NotNull(grown);
        Assert.Same(grown, panel.transform.FindChild("Box").Find("Label"));
        Assert.NotNull(grown.GetComponent<CorePart>());
        Assert.True(panel.activeInHierarchy && !prefab.activeInHierarchy);

        var plain = new GameObject("plain");
        Assert.Null(plain.transform.Find("Box"));
        Assert.Null(plain.GetComponent<CorePart>());
    }

    [Fact]
    public void SceneLoadDropsObjectsNotKept()
    {
        Host.RegisterScene("CoreTestScene", () => new GameObject("built"));
        Host.LoadScene("CoreTestScene");
        CoreRecorder.log.Clear();
        var kept = new GameObject("kept");
        kept.AddComponent<CoreRecorder>();
        Object.DontDestroyOnLoad(kept);
        var dropped = new GameObject("dropped");
        Application.LoadLevel("CoreTestScene");
        Host.Step();
        Assert.True(dropped == null);
        Assert.NotNull(GameObject.Find("kept"));
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "built");
        Assert.Equal("CoreTestScene", Application.loadedLevelName);
        Assert.Contains("Loaded" + Host.LoadedSceneIndex, CoreRecorder.log);
    }
}
