// Stand-in for the engine's Input: axes and buttons the host sets (Input.SetAxis, Input.PressButton).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        // frame in which each pressed button goes down; it is held that frame and up the next
        static readonly Dictionary<string, int> s_DownFrame = new Dictionary<string, int>();

        /// <summary>Host: holds the axis at the value until set again.</summary>
        public static void SetAxis(string axisName, float value) { s_Axes[axisName] = value; }

        /// <summary>Host: presses a button for the next frame: GetButtonDown is true in that frame.</summary>
        public static void PressButton(string buttonName) { s_DownFrame[buttonName] = Time.frameCount + 1; }

        public static float GetAxis(string axisName) { float v; return s_Axes.TryGetValue(axisName, out v) ? v : 0f; }

        public static bool GetButtonDown(string buttonName) { return DownFrame(buttonName) == Time.frameCount; }

        static int DownFrame(string name) { int f; return s_DownFrame.TryGetValue(name, out f) ? f : int.MinValue; }

        internal static void ResetState()
        {
            s_Axes.Clear();
            s_DownFrame.Clear();
        }
    }
}
