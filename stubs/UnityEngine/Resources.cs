// Stand-in for the engine's Resources and WWW: text assets read from the Resources/ folder beside the program,
// GameObject prefabs built by builders the host registered, blank placeholders for art (Texture, AudioClip).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Func<GameObject>> s_PrefabBuilders = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        /// <summary>The folder text assets are read from: Resources/ beside the program.</summary>
        public static string folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        /// <summary>Host: registers the builder of the prefab at a Resources path (no extension). It runs once,
        /// on the first Load; the objects it makes are an asset outside the scene (no Awake, no Update) until
        /// Instantiate copies them.</summary>
        public static void RegisterPrefab(string path, Func<GameObject> builder) { s_PrefabBuilders[path] = builder; }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.Name + ":" + path;
            Object cached;
            if (s_Loaded.TryGetValue(key, out cached) && cached) return cached;
            Object asset = Create(path, systemTypeInstance);
            if (asset != null) s_Loaded[key] = asset;
            return asset;
        }

        static Object Create(string path, Type type)
        {
            Func<GameObject> builder;
            if (type.IsAssignableFrom(typeof(GameObject)) && s_PrefabBuilders.TryGetValue(path, out builder))
            {
                PlayerLoop.s_PrefabBuild++;
                try { return builder(); }
                finally { PlayerLoop.s_PrefabBuild--; }
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                string file = FindFile(path);
                if (file != null)
                    return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) };
            }
            // art is not part of this build: a blank placeholder stands for every texture and sound
            string assetName = Path.GetFileName(path);
            if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(1, 1) { name = assetName };
            if (type == typeof(AudioClip)) return new AudioClip { name = assetName };
            return null;
        }

        static string FindFile(string path)
        {
            string dir = Path.Combine(folder, Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(dir)) return null;
            string fileName = Path.GetFileName(path);
            foreach (string file in Directory.GetFiles(dir))
                if (Path.GetFileNameWithoutExtension(file) == fileName) return file;
            return null;
        }

        internal static void ResetState() { s_Loaded.Clear(); }
    }

    // Stand-in for the engine's WWW: no network; the download is done at once with no error, its texture is a blank
    // placeholder, and there is nothing to release.
    public class WWW
    {
        readonly string m_Url;
        public WWW(string url) { m_Url = url; }
        public bool isDone { get { return true; } }
        public string error { get { return null; } }
        public Texture2D texture { get { return new Texture2D(1, 1) { name = m_Url }; } }
        public void Dispose() { }
    }
}
