namespace AccessibilityCore {
    internal static class b {
        /// <summary>
        /// True while the hotkey has switched the speed boosts off.
        /// </summary>
        internal static bool Q;
    }
}
