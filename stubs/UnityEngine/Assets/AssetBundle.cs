// Stand-in for Unity's UnityEngine.AssetBundle (not the engine): no art is here, so the assets
// of a bundle are blank placeholders named after the bundle file: a silent AudioClip for a
// bundle under Sound/, a blank Texture2D for one under a Texture/ folder, else a placeholder
// prefab (a GameObject carrying the game's script of that name, as Resources.Load gives).
using System;
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        private readonly string bundlePath;
        private Object main;

        internal AssetBundle(string path)
        {
            bundlePath = path.Replace('\\', '/');
            name = Path.GetFileNameWithoutExtension(bundlePath);
        }

        public Object mainAsset
        {
            get
            {
                if (main == null)
                    main = MakeAsset(name);
                return main;
            }
        }

        public Object Load(string assetName)
        {
            return MakeAsset(assetName);
        }

        // Unloading keeps the assets already handed out, with either argument.
        public void Unload(bool unloadAllLoadedObjects)
        {
        }

        private Object MakeAsset(string assetName)
        {
            if (bundlePath.IndexOf("/Sound/", StringComparison.OrdinalIgnoreCase) >= 0)
                return new AudioClip { name = assetName };
            if (bundlePath.IndexOf("/Texture/", StringComparison.OrdinalIgnoreCase) >= 0)
                return new Texture2D(8, 8) { name = assetName };
            return Resources.Load(assetName);
        }
    }
}
