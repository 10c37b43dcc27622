// Stand-in for the person at the screen (not part of the game): the hands and eyes the Player lends a
// script of steps, run once the city is up (--script FILE, setting Script). One step a line, "#" starts
// a comment:
//   tap PATH          a tap on the object at PATH (GameObject.Find's path, spaces allowed; a part NAME[N] is the
//                     Nth, from 0, of the active objects of that name, NAME the first): NGUI's press, release,
//                     click; an object whose collider is off (a locked control) is not reached
//   type PATH TEXT    TEXT typed into the UIInput at PATH
//   wait PANEL        until the registered panel PANEL (CUIRegister) is shown
//   show PATH         what a user sees under PATH: active labels' text, toggles' state, sprites' names (none at alpha 0)
//   frames N          N frames
//   drag PATH DX DY   a finger pressed where PATH's object is seen, held, moved DX,DY screen pixels over
//                     DragFrames frames and lifted: the touch (and the mouse Unity makes of it) in
//                     Input, and NGUI's press, drag start, drags, drag end and release to the object
//   dragat X Y DX DY  the same finger pressed at the screen point X,Y (on no object), held, moved and lifted
//   tapground X Z     a tap on the map's ground where the point X,0,Z is seen by its main camera (a
//                     point off the screen fails as not found)
//   back              the device's back key (Unity's Escape) pressed and released
//   drop              the link drops: the GameServer stand-in cuts the connection, as a network loss does
// A step waits up to WaitFrames frames for its object to exist and be active; one that never comes
// prints "[Player] step N: PATH not found" (or why it is not reached) and the run goes on. The job
// tests call the same steps.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.StandIn;

namespace Player
{
    public static class Script
    {
        // How long a step waits for its object (5 s at 30 frames a second), and the frames after a tap
        // or typing in which the game's answer (and the server's) comes in.
        public const int WaitFrames = 150;
        public const int SettleFrames = 15;

        // How long a drag's finger moves, and how long it is held before it moves: long enough for a
        // held press to bring up the city's joystick (config.csv's joystick delay).
        public const int DragFrames = 15;
        public const int HoldFrames = 15;

        /// <summary>Runs a frame; Program.Run's loop sets it to its paced step (the log's watch in it).</summary>
        public static Action Frame = () => UnityEngine.StandIn.Host.Step();

        /// <summary>Steps that did not find their object.</summary>
        public static int Failures;

        static readonly Dictionary<int, bool> shown = new Dictionary<int, bool>();
        static string missed;

        /// <summary>Runs FILE's lines in order; false when a step did not find its object.</summary>
        public static bool Run(string[] lines)
        {
            int before = Failures;
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];
                int hash = line.IndexOf('#');
                if (hash >= 0)
                    line = line.Substring(0, hash);
                line = line.Trim();
                if (line.Length == 0)
                    continue;
                string[] words = Words(line);
                missed = "not found";
                string result = Step(words[0], words.Length > 1 ? words[1] : "", words.Length > 2 ? words[2] : "");
                if (result == null)
                    Log("step " + (i + 1) + ": " + (words.Length > 1 ? words[1] : "") + " " + missed);
                else if (result.Length > 0)
                    Console.WriteLine(result);
            }
            return Failures == before;
        }

        // A line's verb, path and the rest: the path of tap, wait and show is the whole rest of the line
        // (object names hold spaces, e.g. "Scroll View"), a drag's path all but its last two words.
        static string[] Words(string line)
        {
            string[] words = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < 2 || words[0] == "tap" || words[0] == "wait" || words[0] == "show" || words[0] == "frames" || words[0] == "dragat")
                return words;
            string rest = words[1].Trim();
            if (words[0] == "drag")
            {
                int dy = rest.LastIndexOf(' '), dx = dy > 0 ? rest.LastIndexOf(' ', dy - 1) : -1;
                if (dx > 0)
                    return new[] { words[0], rest.Substring(0, dx).Trim(), rest.Substring(dx + 1) };
            }
            int space = rest.IndexOf(' ');
            return space < 0 ? new[] { words[0], rest } : new[] { words[0], rest.Substring(0, space), rest.Substring(space + 1).Trim() };
        }

        /// <summary>One step; what it prints ("" for none), or null when its object never came.</summary>
        public static string Step(string verb, string path, string text)
        {
            switch (verb)
            {
                case "tap":
                    return Tap(path) ? "" : null;
                case "type":
                    return Type(path, text) ? "" : null;
                case "wait":
                    return Wait(path) ? "" : null;
                case "show":
                    return Show(path);
                case "frames":
                    Frames(int.Parse(path));
                    return "";
                case "drag":
                {
                    string[] d = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    return Drag(path, float.Parse(d[0], CultureInfo.InvariantCulture), float.Parse(d[1], CultureInfo.InvariantCulture)) ? "" : null;
                }
                case "dragat":
                {
                    float[] d = Array.ConvertAll(path.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries), w => float.Parse(w, CultureInfo.InvariantCulture));
                    DragAt(d[0], d[1], d[2], d[3]);
                    return "";
                }
                case "tapground":
                    return TapGround(float.Parse(path, CultureInfo.InvariantCulture), float.Parse(text, CultureInfo.InvariantCulture)) ? "" : null;
                case "back":
                    Back();
                    return "";
                case "drop":
                    Program.DropLink();
                    Frames(SettleFrames);
                    return "";
                default:
                    throw new ArgumentException("unknown step '" + verb + "'");
            }
        }

        /// <summary>A user's tap: NGUI sends the object press, release and click.</summary>
        public static bool Tap(string path)
        {
            GameObject go = Await(path);
            return go != null && Tap(go);
        }

        // The tap on the object GO; false when the touch does not reach it.
        static bool Tap(GameObject go)
        {
            if (!Reached(go))
                return false;
            // NGUI's touch on the object, its press and release, then the click: UICamera's global
            // click hook first, the object's own OnClick, and the fork's postfix hook after it.
            UICamera.currentTouch.current = UICamera.currentTouch.pressed = UICamera.hoveredObject = go;
            go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            if (go != null && go.activeInHierarchy)
            {
                if (UICamera.onClick != null)
                    UICamera.onClick(go);
                go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                if (UICamera.onClickPostfix != null)
                    UICamera.onClickPostfix(go);
            }
            UICamera.currentTouch.current = UICamera.currentTouch.pressed = UICamera.hoveredObject = null;
            Frames(SettleFrames);
            return true;
        }

        /// <summary>A user's drag from where PATH's object is seen (the UI camera's view of it, or the map's
        /// for an object outside the UI): the finger goes down, is held HoldFrames frames, moves DX,DY
        /// pixels over DragFrames frames and lifts. Input holds the touch and the mouse Unity makes
        /// of it; NGUI sends the object press, drag start, each drag's delta, drag end and release.</summary>
        public static bool Drag(string path, float dx, float dy)
        {
            GameObject go = Await(path);
            if (go == null || !Reached(go))
                return false;
            Camera camera = InUI(go.transform) ? UICamera.currentCamera : Camera.main;
            Vector3 seen = camera != null ? camera.WorldToScreenPoint(go.transform.position) : Vector3.zero;
            DragAt(seen.x, seen.y, dx, dy, go);
            return true;
        }

        /// <summary>A user's drag from the screen point X,Y, as Drag's: the finger in Input, and NGUI's
        /// messages to the object GO pressed (none when the finger is on no object).</summary>
        public static void DragAt(float x, float y, float dx, float dy, GameObject go = null)
        {
            Vector2 at = new Vector2(x, y);
            Vector2 step = new Vector2(dx / DragFrames, dy / DragFrames);
            Finger(TouchPhase.Began, at, Vector2.zero);
            go?.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            for (int i = 0; i < HoldFrames; i++)
            {
                Frame();
                Finger(TouchPhase.Stationary, at, Vector2.zero);
            }
            go?.SendMessage("OnDragStart", SendMessageOptions.DontRequireReceiver);
            for (int i = 0; i < DragFrames; i++)
            {
                at += step;
                Finger(TouchPhase.Moved, at, step);
                go?.SendMessage("OnDrag", step, SendMessageOptions.DontRequireReceiver);
                Frame();
            }
            go?.SendMessage("OnDragEnd", SendMessageOptions.DontRequireReceiver);
            Finger(TouchPhase.Ended, at, Vector2.zero);
            go?.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            Frame();
            HostInput.Clear();
            Frames(SettleFrames);
        }

        /// <summary>A tap on the map's ground at X,0,Z, where its main camera shows that point: the
        /// mouse button goes down there in one frame and up in the next; false when the point is not
        /// on the screen.</summary>
        public static bool TapGround(float x, float z)
        {
            Camera camera = Camera.main;
            if (camera == null)
                return Fail();
            Vector3 seen = camera.WorldToScreenPoint(new Vector3(x, 0f, z));
            // Only ground on the screen can be tapped.
            if (seen.z <= 0f || seen.x < 0f || seen.x > Screen.width || seen.y < 0f || seen.y > Screen.height)
                return Fail();
            HostInput.mousePosition = seen;
            HostInput.mouseButtonsHeld.Add(0);
            HostInput.mouseButtonsDown.Add(0);
            Frame();
            HostInput.mouseButtonsDown.Clear();
            HostInput.mouseButtonsHeld.Clear();
            HostInput.mouseButtonsUp.Add(0);
            Frame();
            HostInput.Clear();
            Frames(SettleFrames);
            return true;
        }

        // NGUI's touch reaches an object by its collider (UICamera's raycast): not one whose colliders are
        // all off, as a locked control's (ExButton.isEnabled).
        static bool Reached(GameObject go)
        {
            Collider[] colliders = go.GetComponents<Collider>();
            if (colliders.Length == 0 || Array.Exists(colliders, c => c.enabled))
                return true;
            missed = "not reached: its collider is off";
            return Fail();
        }

        static bool InUI(Transform t)
        {
            for (; t != null; t = t.parent)
                if (Held<UIRoot>(t) != null)
                    return true;
            return false;
        }

        // The one finger on the screen this frame, and the left mouse button Unity makes of it.
        static void Finger(TouchPhase phase, Vector2 at, Vector2 delta)
        {
            HostInput.touches.Clear();
            HostInput.touches.Add(new Touch { fingerId = 0, position = at, deltaPosition = delta, tapCount = 1, phase = phase });
            HostInput.mousePosition = new Vector3(at.x, at.y, 0f);
            HostInput.mouseButtonsDown.Clear();
            HostInput.mouseButtonsUp.Clear();
            if (phase == TouchPhase.Began)
                HostInput.mouseButtonsDown.Add(0);
            if (phase == TouchPhase.Ended)
            {
                HostInput.mouseButtonsHeld.Clear();
                HostInput.mouseButtonsUp.Add(0);
            }
            else
                HostInput.mouseButtonsHeld.Add(0);
        }

        /// <summary>TEXT typed into the UIInput at PATH.</summary>
        public static bool Type(string path, string text)
        {
            GameObject go = Await(path);
            UIInput input = go != null ? Held<UIInput>(go.transform) : null;
            if (input == null)
                return Fail();
            input.value = text;
            Frames(SettleFrames);
            return true;
        }

        /// <summary>Until the registered panel is shown (CUIManager's own test: active, at the origin).</summary>
        public static bool Wait(string panel)
        {
            for (int i = 0; i <= WaitFrames; i++)
            {
                int id = PanelId(panel);
                if (id != 0 && CUIManager.singleton.IsUIPanelVisiableByID(id))
                    return true;
                Frame();
            }
            return Fail();
        }

        /// <summary>What a user sees under PATH, one line each, with its path under PATH; null when absent.</summary>
        public static string Show(string path)
        {
            GameObject root = Await(path);
            if (root == null)
                return null;
            var text = new StringBuilder();
            ShowUnder(root.transform, "", 1f, text);
            return text.ToString().TrimEnd('\n');
        }

        /// <summary>The device's back key: Escape is up for one frame, as Unity reports a released key.</summary>
        public static void Back()
        {
            UnityEngine.StandIn.HostInput.keysUp.Add(KeyCode.Escape);
            Frame();
            UnityEngine.StandIn.HostInput.keysUp.Remove(KeyCode.Escape);
            Frames(SettleFrames);
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++)
                Frame();
        }

        // ALPHA: the parents' (NGUI draws a widget at its alpha times its parent widgets' and panels').
        static void ShowUnder(Transform t, string under, float alpha, StringBuilder text)
        {
            UIRect rect = Held<UIRect>(t);
            alpha *= rect != null ? rect.alpha : 1f;
            if (!t.gameObject.activeSelf || alpha < 0.001f)
                return;
            UILabel label = Held<UILabel>(t);
            UIToggle toggle = Held<UIToggle>(t);
            UISprite sprite = Held<UISprite>(t);
            string at = under.Length == 0 ? "." : under;
            if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
                text.Append(at).Append(": ").Append(label.text).Append('\n');
            if (toggle != null && toggle.enabled)
                text.Append(at).Append(": ").Append(toggle.value ? "on" : "off").Append('\n');
            if (sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName))
                text.Append(at).Append(": sprite ").Append(sprite.spriteName).Append('\n');
            for (int i = 0; i < t.childCount; i++)
            {
                Transform child = t.GetChild(i);
                ShowUnder(child, under.Length == 0 ? child.name : under + "/" + child.name, alpha, text);
            }
        }

        // The component the object holds; the eyes grow none on a placeholder (GetComponent would).
        static T Held<T>(Transform t) where T : Component
        {
            T[] held = t.gameObject.GetComponents<T>();
            return held.Length > 0 ? held[0] : null;
        }

        // The object at PATH once it exists and is active, running frames meanwhile; null after WaitFrames.
        static GameObject Await(string path)
        {
            for (int i = 0; i <= WaitFrames; i++)
            {
                GameObject go = Find(path);
                if (go != null)
                    return go;
                Frame();
            }
            Fail();
            return null;
        }

        /// <summary>The active object at PATH, as GameObject.Find's path, but a part NAME[N] (N from 0) is
        /// the Nth active object of that name under the one before (the first part: in the scene, in
        /// the order they came), in sibling order; NAME is the first under which the rest is found.</summary>
        public static GameObject Find(string path)
        {
            bool rootOnly = path.StartsWith("/");
            string[] parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
                return null;
            var firsts = new List<Transform>();
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
                if (!rootOnly || t.parent == null)
                    firsts.Add(t);
            Transform found = FindIn(firsts, parts, 0);
            return found != null ? found.gameObject : null;
        }

        static Transform FindIn(List<Transform> among, string[] parts, int at)
        {
            string name = parts[at];
            int n = -1;
            Match indexed = Regex.Match(name, @"^(.*)\[(\d+)\]$");
            if (indexed.Success)
            {
                name = indexed.Groups[1].Value;
                n = int.Parse(indexed.Groups[2].Value);
            }
            foreach (Transform t in among)
            {
                if (t.name != name || !t.gameObject.activeInHierarchy || n > 0 && n-- > 0)
                    continue;
                if (at == parts.Length - 1)
                    return t;
                var children = new List<Transform>();
                for (int i = 0; i < t.childCount; i++)
                    children.Add(t.GetChild(i));
                Transform found = FindIn(children, parts, at + 1);
                if (found != null || n == 0)
                    return found;
            }
            return null;
        }

        static bool Fail()
        {
            Failures++;
            return false;
        }

        static int PanelId(string name)
        {
            foreach (enUIPanelID id in Enum.GetValues(typeof(enUIPanelID)))
            {
                CUINameRegister register = CUIManager.singleton.GetUINameRegisterByID((int)id);
                if (register != null && register.strUIName == name)
                    return (int)id;
            }
            return 0;
        }

        /// <summary>Logs each registered panel when it is shown and when it is hidden again.</summary>
        public static void WatchPanels()
        {
            if (CUIManager.singleton == null)
                return;
            foreach (enUIPanelID id in Enum.GetValues(typeof(enUIPanelID)))
            {
                CUINameRegister register = CUIManager.singleton.GetUINameRegisterByID((int)id);
                if (register == null)
                    continue;
                bool up = CUIManager.singleton.IsUIPanelVisiableByID((int)id);
                bool was;
                shown.TryGetValue((int)id, out was);
                if (up != was)
                    Log("panel " + register.strUIName + (up ? " shown" : " hidden") + " (frame " + Time.frameCount + ")");
                shown[(int)id] = up;
            }
        }

        static void Log(string line)
        {
            Console.WriteLine("[Player] " + line);
        }
    }
}
