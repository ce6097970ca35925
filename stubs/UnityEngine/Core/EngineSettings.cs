// Stand-in for the engine's global settings and editor-only drawing (Unity engine): LayerMask,
// Cursor, Screen, QualitySettings, RenderSettings hold what the scripts set; Gizmos and GUILayout
// draw nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        private static readonly string[] defaultNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        private static readonly Dictionary<string, int> names = new Dictionary<string, int>();

        public int value { get; set; }

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

        /// <summary>Host side: names a project layer, as the project's tag manager does.</summary>
        public static void SetLayerName(int layer, string name) { names[name] = layer; }

        /// <summary>
        /// This is private here, unlike Unity's public LayerMask.NameToLayer. An unknown name or ""
        /// gives -1, as in Unity.
        /// </summary>
        private static int NameToLayer(string name)
        {
            if (names.TryGetValue(name, out int layer)) return layer;
            int builtIn = Array.IndexOf(defaultNames, name);
            return name == "" ? -1 : builtIn;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string name in layerNames)
            {
                int layer = NameToLayer(name);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }

        internal static void HostReset() { names.Clear(); }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;

        internal static void HostReset()
        {
            lockState = CursorLockMode.None;
            visible = true;
        }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public override string ToString() { return width + " x " + height; }
    }

    public static class Screen
    {
        public static bool fullScreen { get; set; } = true;
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;

        /// <summary>The resolutions the display offers; the host may set others.</summary>
        public static Resolution[] resolutions { get; set; } = DefaultResolutions();

        private static Resolution[] DefaultResolutions()
        {
            return new[]
            {
                new Resolution { width = 1280, height = 720 },
                new Resolution { width = 1600, height = 900 },
                new Resolution { width = 1920, height = 1080 },
            };
        }

        public static void SetResolution(int w, int h, bool fullscreen)
        {
            // Width and height change at once here; in Unity a SetResolution call takes effect
            // only after the current frame ends.
            width = w;
            height = h;
            fullScreen = fullscreen;
        }

        internal static void HostReset()
        {
            fullScreen = true;
            width = 1920;
            height = 1080;
            resolutions = DefaultResolutions();
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;

        internal static void HostReset() { vSyncCount = 1; }
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = Color.gray;
        public static float fogDensity { get; set; } = 0.01f;

        internal static void HostReset()
        {
            fog = false;
            fogColor = Color.gray;
            fogDensity = 0.01f;
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        /// <summary>
        /// Nothing is drawn here; Unity draws gizmos in the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class GUILayout
    {
        /// <summary>
        /// Nothing is laid out or drawn here; Unity's GUILayout draws during OnGUI.
        /// </summary>
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginVertical() { }
        public static void EndVertical() { }
        public static void Label(string text) { }
    }
}
