// Part of the Unity stand-in (not the engine): prefab views. A real prefab holds child objects that
// carry the game's scripts; a placeholder prefab has no art and only grows what the code asks for,
// so where the scripts of a prefab are never looked up (a panel with no class of its name, sub-panels,
// list cells, a tagged joystick), the prefab's view names them: one text file a prefab, <Prefab>.txt
// in Host.ViewFolder (the Player sets it: Views/ beside the game's data). Resources builds the view
// into the placeholder when it makes it, so the scripts exist before any of them wakes (Awake comes
// at Instantiate: parents before children, siblings in the order of their first line).
// Format, one object a line, '#' starts a comment:
//     PATH  [Class ...]  [tag=TAG]  [Class.field=VALUE ...]  [closed]
// PATH is the child's path under the prefab's root ("a/b", made with its parents; in double quotes
// when a name holds a space), "." the root itself;
// each Class is a MonoBehaviour of the game (or NGUI) by name (ignoring case), added in the line's order
// after the class of the prefab's name; one the object already holds is not added again. "closed": the
// object's children are only those the view names, none grows under it (FindChild of another gives
// null, as the code that probes for optional children expects of the real prefab). "Class.field=VALUE":
// what the prefab gives that script's field (the script added if missing): for a GameObject or component
// field, the inspector reference to the object VALUE (a path under this one, or its component of the
// field's type); else a setting the code reads (e.g. UIScrollView.movement=Vertical, which a
// ScrollViewWrapContent lays its lines by).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine.StandIn
{
    internal static class PrefabViews
    {
        // Builds the view of the prefab named prefabName (if there is one) into the placeholder root.
        internal static void Build(GameObject root, string prefabName, Func<string, Type> scriptType)
        {
            string file = Host.ViewFolder == null ? null : Path.Combine(Host.ViewFolder, prefabName + ".txt");
            if (file == null || !File.Exists(file))
                return;
            int number = 0;
            var closed = new List<GameObject>();
            foreach (string raw in File.ReadAllLines(file))
            {
                number++;
                int hash = raw.IndexOf('#');
                var matches = System.Text.RegularExpressions.Regex.Matches(hash < 0 ? raw : raw.Substring(0, hash), "\"[^\"]*\"|\\S+");
                string[] words = new string[matches.Count];
                for (int i = 0; i < words.Length; i++)
                    words[i] = matches[i].Value.Trim('"');
                if (words.Length == 0)
                    continue;
                Transform target = words[0] == "." ? root.transform : root.transform.FindPath(words[0], true);
                for (int i = 1; i < words.Length; i++)
                {
                    if (words[i] == "closed")
                    {
                        closed.Add(target.gameObject);
                        continue;
                    }
                    if (words[i].StartsWith("tag="))
                    {
                        target.gameObject.tag = words[i].Substring(4);
                        continue;
                    }
                    int eq = words[i].IndexOf('=');
                    int dot = eq < 0 ? -1 : words[i].LastIndexOf('.', eq);
                    if (dot > 0)
                    {
                        Type owner = scriptType(words[i].Substring(0, dot));
                        System.Reflection.FieldInfo field = owner == null ? null : owner.GetField(words[i].Substring(dot + 1, eq - dot - 1), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                        if (field == null)
                        {
                            Host.Log("[View] " + file + ":" + number + ": no field " + words[i].Substring(0, eq));
                            continue;
                        }
                        Component held = target.gameObject.FindComponent(owner) ?? target.gameObject.AddComponent(owner);
                        string value = words[i].Substring(eq + 1);
                        if (field.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(field.FieldType))
                        {
                            GameObject to = target.FindPath(value, true).gameObject;
                            field.SetValue(held, field.FieldType == typeof(GameObject) ? (object)to : to.GetComponent(field.FieldType));
                        }
                        else
                            field.SetValue(held, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, value) : Convert.ChangeType(value, field.FieldType));
                        continue;
                    }
                    Type type = scriptType(words[i]);
                    if (type == null)
                        Host.Log("[View] " + file + ":" + number + ": no class " + words[i]);
                    else if (target.gameObject.FindComponent(type) == null)
                        target.gameObject.AddComponent(type);
                }
            }
            foreach (GameObject go in closed)
                go.closedChildren = true;
        }
    }
}
