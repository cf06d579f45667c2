using UnityEngine;

namespace AccessibilityCore {
    internal static class HudRoot {
        /// <summary>
        /// Makes the HUD's root object as a child of the game's HUD camera; null while there is none.
        /// </summary>
        internal static GameObject? Create(string name) {
            Camera? camera = GameCameras.instance == null ? null : GameCameras.instance.hudCamera;
            if (camera == null) { return null; }
            GameObject root = new(name);
            root.transform.parent = camera.transform;
            return root;
        }
    }
}
