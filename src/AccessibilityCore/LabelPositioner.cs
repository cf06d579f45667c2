using AccessibilityMod;
using UnityEngine;

namespace AccessibilityCore {
    internal sealed class LabelPositioner {
        /// <summary>
        /// Keeps the y where the settings lines start inside the camera's view, which spans its y plus
        /// and minus its orthographicSize: a top corner no higher than the top edge, a bottom corner
        /// no lower than the bottom edge.
        /// </summary>
        internal float KeepInView(PauseLabelPosition position, float y, Camera? camera) {
            if (camera == null) { return y; }
            float centre = camera.transform.position.y;
            bool top = position is PauseLabelPosition.TopRight or PauseLabelPosition.TopLeft;
            return top ? Mathf.Min(y, centre + camera.orthographicSize) : Mathf.Max(y, centre - camera.orthographicSize);
        }
    }
}
