// Stand-in for Unity's UnityEngine.Resources (not the engine). No art is here: Load gives a blank
// placeholder. A prefab "X" ("UI/X.gui", "UI/X") carries the game's MonoBehaviour named X (ignoring
// case, or as Host.PrefabClassNames maps it) and the children and scripts its view names (PrefabViews.cs),
// and grows the children and components asked of it.
// Other asset types come from Host.AssetLoader, else as a blank instance of the type.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        static Dictionary<string, Type> scriptTypes;
        static int scannedAssemblies;

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null)
                return null;
            string key = systemTypeInstance.FullName + "|" + path;
            Object found;
            if (cache.TryGetValue(key, out found) && Object.IsAlive(found))
                return found;
            found = Host.AssetLoader != null ? Host.AssetLoader(path, systemTypeInstance) : null;
            if (found == null)
            {
                if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject))
                    found = Placeholder(path);
                else if (typeof(Object).IsAssignableFrom(systemTypeInstance) && !systemTypeInstance.IsAbstract
                    && systemTypeInstance.GetConstructor(Type.EmptyTypes) != null)
                {
                    found = (Object)Activator.CreateInstance(systemTypeInstance);
                    found.name = Path.GetFileNameWithoutExtension(path);
                }
            }
            if (found != null)
                cache[key] = found;
            return found;
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true }; }

        internal static void ClearCache() { cache.Clear(); }

        // A placeholder prefab (an asset, not in the scene) named after the path's last part.
        internal static GameObject Placeholder(string path)
        {
            string name = Path.GetFileNameWithoutExtension(path.Replace('\\', '/').TrimEnd('/'));
            bool wasCreating = Host.CreatingAssets;
            Host.CreatingAssets = true;
            try
            {
                var prefab = new GameObject(name, true);
                prefab.isPlaceholder = true;
                Type script = ScriptType(name);
                if (script != null)
                    prefab.AddComponent(script);
                PrefabViews.Build(prefab, name, ClassType);
                return prefab;
            }
            finally
            {
                Host.CreatingAssets = wasCreating;
            }
        }

        // The game's MonoBehaviour class for a prefab name, ignoring case.
        static Type ScriptType(string prefabName)
        {
            string className;
            if (!Host.PrefabClassNames.TryGetValue(prefabName, out className))
                className = prefabName;
            return ClassType(className);
        }

        // The game's (or NGUI's) MonoBehaviour class of that name, ignoring case.
        static Type ClassType(string className)
        {
            Type type;
            System.Reflection.Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            if (scriptTypes != null && (scriptTypes.TryGetValue(className, out type) || assemblies.Length == scannedAssemblies))
                return type;
            // First use, or assemblies loaded since the last look: scan them all.
            scannedAssemblies = assemblies.Length;
            scriptTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
            foreach (System.Reflection.Assembly assembly in assemblies)
            {
                Type[] types;
                try { types = assembly.GetTypes(); }
                catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                {
                    if (t == null || t.IsAbstract || t.IsGenericTypeDefinition || !typeof(MonoBehaviour).IsAssignableFrom(t))
                        continue;
                    Type known;
                    if (!scriptTypes.TryGetValue(t.Name, out known) || known.Assembly == typeof(Object).Assembly)
                        scriptTypes[t.Name] = t;
                }
            }
            return scriptTypes.TryGetValue(className, out type) ? type : null;
        }
    }
}
