namespace AccessibilityCore {
    internal static class SpeedToggle {
        /// <summary>
        /// True while the hotkey has switched the speed boosts off.
        /// </summary>
        internal static bool SpeedDisabled;
    }
}
