// Stand-in for the engine's Application, Screen and RenderSettings.
using System;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsPlayer = 2, OSXPlayer = 1, LinuxPlayer = 13, Android = 11, IPhonePlayer = 8 }

    public static class Application
    {
        public static bool isPlaying { get { return true; } }
        public static RuntimePlatform platform
        {
            get
            {
                if (OperatingSystem.IsWindows()) return RuntimePlatform.WindowsPlayer;
                if (OperatingSystem.IsMacOS()) return RuntimePlatform.OSXPlayer;
                return RuntimePlatform.LinuxPlayer;
            }
        }

        public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
        public static void LoadLevel(int index) { SceneManager.LoadScene(index); }

        /// <summary>Raised by Quit; the host ends its loop on it.</summary>
        public static event Action quitting;
        public static void Quit()
        {
            Action handler = quitting;
            if (handler != null) handler();
        }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; } = new Material("Skybox");
    }
}
