// Stand-in for Unity's UnityEngine.LayerMask (not the engine). Unity's built-in layers keep their
// numbers; the project's own layer names (set in its editor, not here) get the free numbers 8..31
// in the order they are first asked for, the same number every time after.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
        };
        private static int nextLayer = 8;

        public static int NameToLayer(string layerName)
        {
            lock (layers)
            {
                int layer;
                if (layers.TryGetValue(layerName, out layer))
                    return layer;
                if (nextLayer > 31)
                    return -1;
                layers[layerName] = nextLayer;
                return nextLayer++;
            }
        }
    }
}
