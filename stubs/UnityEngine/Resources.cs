// Stands in for the Unity engine: Resources and AssetBundle. The game's art is not here, so assets are
// blank placeholders: a GameObject named after the asset with no components (a prefab, kept out of the
// scene until instantiated), an empty Texture2D, a silent AudioClip; a TextAsset only where a file exists.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public partial class Resources
    {
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.FullName + ":" + path;
            if (!s_Loaded.TryGetValue(key, out Object asset) || asset == null)
            {
                asset = Placeholder(Path.GetFileName(path), systemTypeInstance, Path.Combine(Application.dataPath, "Resources", path));
                if (asset != null) s_Loaded[key] = asset;
            }
            return asset;
        }

        internal static Object Placeholder(string name, Type type, string filePath)
        {
            if (type == typeof(Object) || type == typeof(GameObject)) return new GameObject(name, false);
            if (type == typeof(TextAsset))
            {
                foreach (string ext in new[] { ".txt", ".bytes", ".json", ".xml", ".csv", "" })
                    if (filePath != null && File.Exists(filePath + ext)) return new TextAsset(name, File.ReadAllBytes(filePath + ext));
                return null;
            }
            if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(8, 8) { name = name };
            if (typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null; // the placeholder prefab has no components
            if (type.GetConstructor(Type.EmptyTypes) == null) return null;
            Object o = (Object)Activator.CreateInstance(type);
            o.name = name;
            return o;
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

        internal static void Reset() { s_Loaded.Clear(); }
    }

    public partial class AssetBundle : Object
    {
        Object m_MainAsset;

        internal AssetBundle(string name) { this.name = name; }

        /// <summary>
        /// This only checks that the file exists and never reads the bundle's contents, unlike
        /// Unity, which loads the bundle from the file.
        /// </summary>
        public static AssetBundle CreateFromFile(string path)
        {
            return File.Exists(path) ? new AssetBundle(Path.GetFileNameWithoutExtension(path)) : null;
        }

        public Object mainAsset { get { return m_MainAsset ?? (m_MainAsset = Resources.Placeholder(name, typeof(GameObject), null)); } }
        public AssetBundleRequest LoadAssetAsync(string name) { return new AssetBundleRequest { asset = Resources.Placeholder(name, typeof(GameObject), null) }; }
        public void Unload(bool unloadAllLoadedObjects)
        {
            // Only the main asset is destroyed here, while Unity's Unload(true) destroys every
            // object loaded from the bundle, including those from LoadAssetAsync.
            if (unloadAllLoadedObjects && m_MainAsset != null) Object.DestroyImmediate(m_MainAsset);
            m_Destroyed = true;
        }
    }

    public partial class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }
}
