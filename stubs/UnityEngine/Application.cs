// Stand-in for the engine's Application and RenderSettings.
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// This is always true here, whereas Unity gives false in the editor outside Play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }

        public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; } = new Material("Skybox");
    }
}
