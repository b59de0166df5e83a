// Stand-in for the engine's SceneManager and Scene: scenes are built by builders the host registered;
// a load asked for during a frame happens at the end of that frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0 }

    public class Scene
    {
        // objects moved out of the scenes by DontDestroyOnLoad
        internal static readonly Scene s_DontDestroyOnLoad = new Scene("DontDestroyOnLoad");

        readonly string m_Name;
        internal Scene(string name) { m_Name = name; }

        public string name { get { return m_Name; } }
    }

    public static class SceneManager
    {
        static readonly List<KeyValuePair<string, Action>> s_Builders = new List<KeyValuePair<string, Action>>();
        internal static Scene s_Active = new Scene("");
        static int s_Pending = -1;

        /// <summary>Host: registers the builder of a scene; build indexes follow the order of registration.
        /// The builder creates the scene's objects and components and wires their fields; Awake and OnEnable run
        /// when it returns, Start in the next frame.</summary>
        public static void RegisterScene(string name, Action builder)
        {
            for (int i = 0; i < s_Builders.Count; i++)
                if (s_Builders[i].Key == name) { s_Builders[i] = new KeyValuePair<string, Action>(name, builder); return; }
            s_Builders.Add(new KeyValuePair<string, Action>(name, builder));
        }

        public static Scene GetActiveScene() { return s_Active; }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            int index = s_Builders.FindIndex(b => b.Key == sceneName);
            if (index < 0)
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            LoadScene(index, mode);
        }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= s_Builders.Count)
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            if (mode != LoadSceneMode.Single) throw new NotSupportedException("Only LoadSceneMode.Single is stood in for.");
            s_Pending = sceneBuildIndex;
        }

        // At the end of the frame (or at the start of the next frame for a load asked for between frames):
        // the active scene's objects are destroyed and the new scene is built.
        internal static void LoadPending()
        {
            if (s_Pending < 0) return;
            int index = s_Pending;
            s_Pending = -1;
            foreach (GameObject go in GameObject.s_All.ToArray())
                if (!go.m_Destroyed && go.m_Scene == s_Active && go.m_Transform.m_Parent == null) PlayerLoop.DestroyNow(go);
            Scene scene = new Scene(s_Builders[index].Key);
            s_Active = scene;
            PlayerLoop.s_Deferred++;
            try { s_Builders[index].Value(); }
            finally { PlayerLoop.s_Deferred--; }
            foreach (GameObject go in GameObject.s_All.ToArray())
                if (go.m_Transform.m_Parent == null) PlayerLoop.RefreshActivation(go);
        }

        internal static void ResetState()
        {
            s_Active = new Scene("");
            s_Pending = -1;
        }
    }
}
