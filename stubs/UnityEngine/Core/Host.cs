// Part of the Unity stand-in (not the engine): the player loop that the start program drives.
// Step() runs one frame: the destroys due since the last (the host's input between frames), time advances, pending scene loads, Start, FixedUpdate steps, the mouse messages to colliders, Update, nav-mesh agents' walk, coroutines, Invoke,
// LateUpdate, end-of-frame coroutines, then the destroys that are due (and the destroyed leave the lists).
using System;
using System.Collections.Generic;

namespace UnityEngine.StandIn
{
    public static class Host
    {
        class PendingDestroy
        {
            public Object target;
            public float time;
        }

        class SceneLoad
        {
            public string name;
            public AsyncOperation operation;
        }

        static readonly List<GameObject> liveObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<PendingDestroy> pendingDestroys = new List<PendingDestroy>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<SceneLoad> pendingLoads = new List<SceneLoad>();
        static bool quitSent;
        static bool sceneLoadedBefore;

        // Seconds a frame lasts when Step() is given none.
        public static float DefaultDeltaTime = 1f / 30f;

        // WWW fetches begun and not yet done (the player may let a frame wait for them).
        public static int FetchesInFlight { get { return WWW.InFlight; } }

        // Set by Application.Quit (or Quit()); Run stops when it is set.
        public static bool QuitRequested { get; private set; }

        // Prefab names whose class has another name (e.g. "CommonHelpPanel" -> "CommHelpPanel"), filled by the host.
        public static readonly Dictionary<string, string> PrefabClassNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        // The component a placeholder grows when asked for an abstract type (e.g. NGUI's UIRect -> UIPanel), filled by the host.
        public static readonly Dictionary<Type, Type> PlaceholderComponents = new Dictionary<Type, Type>();

        // The folder of the prefab views (<Prefab>.txt, see PrefabViews.cs), set by the host; null: none.
        public static string ViewFolder;

        // Consulted first by Resources.Load(path, type); returns null to leave it to the placeholder.
        public static Func<string, Type, Object> AssetLoader;

        // The scene's name and index as last loaded.
        public static string LoadedSceneName { get; private set; } = "";
        public static int LoadedSceneIndex { get; private set; } = -1;

        // True while Resources builds a prefab: its objects are assets, not in the scene.
        internal static bool CreatingAssets;

        // The host builds a scene's objects in build when the scene is loaded.
        public static void RegisterScene(string name, Action build)
        {
            int index = scenes.FindIndex(s => s.Key == name);
            var entry = new KeyValuePair<string, Action>(name, build);
            if (index >= 0)
                scenes[index] = entry;
            else
                scenes.Add(entry);
        }

        // The blank placeholder prefab for a name, as Resources.Load gives it (e.g. an asset bundle's mainAsset).
        public static GameObject PlaceholderPrefab(string path) { return Resources.Load(path, typeof(GameObject)) as GameObject; }

        public static void Step() { Step(DefaultDeltaTime); }

        public static void Step(float deltaTime)
        {
            // What the host's input between frames destroyed (a tap's handler closing its panel) is gone
            // before the next frame, as a player's touch is taken in a frame and destroys at its end.
            RunDueDestroys();
            Time.Advance(deltaTime);
            RunPendingLoads();
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.started && Runs(mb))
                    Lifecycle.Start(mb);
            while (Time.NextFixedStep())
            {
                Time.inFixedStep = true;
                try
                {
                    SendToRunning("FixedUpdate", true);
                    Scheduler.Resume(Scheduler.Phase.FixedUpdate);
                }
                finally
                {
                    Time.inFixedStep = false;
                }
            }
            SendMouseEvents();
            SendToRunning("Update", true);
            NavMeshAgent.MoveAll(Time.deltaTime);
            Scheduler.Resume(Scheduler.Phase.Update);
            Scheduler.RunInvokes();
            SendToRunning("LateUpdate", true);
            Scheduler.Resume(Scheduler.Phase.EndOfFrame);
            RunDueDestroys();
            // What was destroyed leaves the host's lists (a destroyed object equals any other destroyed one, so List.Remove may miss it).
            liveObjects.RemoveAll(go => go.isDestroyed);
            behaviours.RemoveAll(mb => mb.isDestroyed);
            if (QuitRequested && !quitSent)
                Quit();
        }

        // Unity's mouse messages to the collider under the mouse (the main camera's ray): OnMouseDown
        // when the left button goes down on it, OnMouseUp when it is let go, and OnMouseUpAsButton
        // when it is let go over the collider it went down on.
        static GameObject mouseDownOn;

        static void SendMouseEvents()
        {
            bool down = HostInput.mouseButtonsDown.Contains(0), up = HostInput.mouseButtonsUp.Contains(0);
            Camera camera = Camera.main;
            if ((!down && !up) || camera == null)
                return;
            RaycastHit hit;
            GameObject under = Physics.Raycast(camera.ScreenPointToRay(HostInput.mousePosition), out hit) ? hit.collider.gameObject : null;
            if (down)
            {
                mouseDownOn = under;
                if (under != null)
                    under.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
            }
            if (up && mouseDownOn != null)
            {
                GameObject was = mouseDownOn;
                mouseDownOn = null;
                if (!Object.IsAlive(was))
                    return;
                was.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
                if (was == under)
                    was.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
            }
        }

        // Runs frames until the count is reached or the game asks to quit.
        public static void Run(int frames)
        {
            for (int i = 0; i < frames && !QuitRequested; i++)
                Step();
        }

        // Sends OnApplicationQuit (once) and marks the run as over.
        public static void Quit()
        {
            QuitRequested = true;
            if (quitSent)
                return;
            quitSent = true;
            SendToRunning("OnApplicationQuit", false);
        }

        internal static void RequestQuit() { QuitRequested = true; }

        // Sends OnApplicationPause(paused) to the scripts of active objects.
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (Object.IsAlive(mb) && mb.gameObject.activeInHierarchy)
                    Messages.Call(mb, "OnApplicationPause", paused);
        }

        // For tests: drops every object, coroutine, invoke and pending load, and resets the clock.
        // The host's configuration (scenes, PrefabClassNames, ViewFolder, AssetLoader, Settings) stays.
        public static void Reset()
        {
            foreach (GameObject go in liveObjects)
            {
                go.isDestroyed = true;
                foreach (Component c in go.components)
                    c.isDestroyed = true;
            }
            liveObjects.Clear();
            behaviours.Clear();
            pendingDestroys.Clear();
            pendingLoads.Clear();
            Scheduler.Reset();
            Resources.ClearCache();
            Time.Reset();
            QuitRequested = false;
            quitSent = false;
            sceneLoadedBefore = false;
            LoadedSceneName = "";
            LoadedSceneIndex = -1;
        }

        static bool Runs(MonoBehaviour mb)
        {
            return !mb.isDestroyed && mb.enabledFlag && mb.gameObject.activeInHierarchy;
        }

        static void SendToRunning(string message, bool startedOnly)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if ((mb.started || !startedOnly) && Runs(mb) && Messages.Has(mb, message))
                    Messages.Call(mb, message);
        }

        internal static void Log(string message) { Console.WriteLine(message); }

        internal static void LogException(Exception e) { Console.WriteLine(e.ToString()); }

        internal static void Register(GameObject go) { liveObjects.Add(go); }

        internal static void RegisterBehaviour(MonoBehaviour mb) { behaviours.Add(mb); }

        internal static List<GameObject> LiveObjects() { return new List<GameObject>(liveObjects); }

        // The live objects themselves, for a lookup that makes and destroys nothing while it reads them.
        internal static List<GameObject> LiveObjectsNow() { return liveObjects; }

        // The live objects (or components) of that type on active objects.
        internal static List<Object> FindLiveObjects(Type type)
        {
            var result = new List<Object>();
            foreach (GameObject go in liveObjects)
            {
                if (!go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    result.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c) && !c.isDestroyed)
                        result.Add(c);
            }
            return result;
        }

        internal static void ScheduleDestroy(Object target, float delay)
        {
            pendingDestroys.Add(new PendingDestroy { target = target, time = Time.time + delay });
        }

        static void RunDueDestroys()
        {
            foreach (PendingDestroy p in pendingDestroys.ToArray())
            {
                if (p.time > Time.time)
                    continue;
                pendingDestroys.Remove(p);
                if (Object.IsAlive(p.target))
                    DestroyNow(p.target);
            }
        }

        internal static void DestroyNow(Object target)
        {
            GameObject go = target as GameObject;
            if (go != null)
            {
                bool wasActive = go.activeInHierarchy;
                SendDestroying(go, wasActive);
                Transform parent = go.transform.parentRef;
                if (parent != null)
                    parent.children.Remove(go.transform);
                go.transform.parentRef = null;
                MarkDestroyed(go);
                return;
            }
            Component c = target as Component;
            if (c != null)
            {
                if (c is Transform)
                {
                    Log("Destroying the Transform component is not permitted; destroy the GameObject instead.");
                    return;
                }
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                    Lifecycle.Destroying(mb, c.gameObject.activeInHierarchy);
                c.isDestroyed = true;
                c.gameObject.components.Remove(c);
                if (mb != null)
                {
                    behaviours.Remove(mb);
                    Scheduler.StopAll(mb);
                    Scheduler.CancelInvoke(mb, null);
                }
                return;
            }
            target.isDestroyed = true;
        }

        static void SendDestroying(GameObject go, bool active)
        {
            active = active && go.activeSelfFlag;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                    Lifecycle.Destroying(mb, active);
            }
            foreach (Transform child in go.transform.ChildrenSnapshot())
                SendDestroying(child.gameObject, active);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.isDestroyed = true;
            liveObjects.Remove(go);
            foreach (Component c in go.components)
            {
                c.isDestroyed = true;
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    behaviours.Remove(mb);
                    Scheduler.StopAll(mb);
                    Scheduler.CancelInvoke(mb, null);
                }
            }
            foreach (Transform child in go.transform.children)
                MarkDestroyed(child.gameObject);
        }

        // Scene loads asked for (Application.LoadLevel, SceneManager.LoadScene) happen at the next frame.
        internal static AsyncOperation RequestLoad(string name)
        {
            var load = new SceneLoad { name = name, operation = new AsyncOperation() };
            pendingLoads.Add(load);
            return load.operation;
        }

        internal static string SceneName(int index)
        {
            return index >= 0 && index < scenes.Count ? scenes[index].Key : "";
        }

        static void RunPendingLoads()
        {
            while (pendingLoads.Count > 0)
            {
                SceneLoad load = pendingLoads[0];
                if (!load.operation.allowSceneActivation)
                {
                    load.operation.progressValue = 0.9f;
                    return;
                }
                pendingLoads.RemoveAt(0);
                LoadScene(load.name);
                load.operation.done = true;
            }
        }

        // Loads a scene now: drops the objects not kept on load, builds the scene's objects
        // (RegisterScene; an unknown name gives an empty scene) and sends OnLevelWasLoaded(index)
        // (not after the run's first scene).
        public static void LoadScene(string name)
        {
            foreach (GameObject go in LiveObjects())
                if (!go.isDestroyed && go.transform.parentRef == null && !go.keptOnLoad)
                    DestroyNow(go);
            int index = scenes.FindIndex(s => s.Key == name);
            LoadedSceneName = name;
            LoadedSceneIndex = index;
            Log("Loading scene " + name);
            if (index < 0)
                Log("Scene '" + name + "' is not registered: it is empty.");
            else if (scenes[index].Value != null)
                scenes[index].Value();
            // Not for the run's first scene, which is no "new level" (as in the player); it may be a coroutine.
            if (!sceneLoadedBefore)
            {
                sceneLoadedBefore = true;
                return;
            }
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!Runs(mb) || !Messages.Has(mb, "OnLevelWasLoaded"))
                    continue;
                System.Collections.IEnumerator routine = Messages.Call(mb, "OnLevelWasLoaded", index) as System.Collections.IEnumerator;
                if (routine != null)
                    Scheduler.Start(mb, routine);
            }
        }
    }
}
