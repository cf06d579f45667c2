using TMProOld;
using UnityEngine;

namespace AccessibilityCore {
    internal static class HudText {
        /// <summary>
        /// Makes a text line under root in the game's font. The font is found first, so that nothing
        /// is left behind when it isn't loaded yet.
        /// </summary>
        internal static TextMeshPro? Create(GameObject root, string name) {
            TMP_FontAsset? font = FontProvider.LazyFont.Value;
            if (font == null) { return null; }
            GameObject line = new(name);
            line.transform.parent = root.transform;
            TextMeshPro text = line.AddComponent<TextMeshPro>();
            text.font = font;
            return text;
        }
        internal static void Hide(TextMeshPro text) { text.gameObject.SetActive(false); }
    }
}
