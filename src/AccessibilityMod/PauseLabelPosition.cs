namespace AccessibilityMod {
    /// <summary>
    /// The screen corner of the pause label, in the order that the Mod Menu lists them.
    /// </summary>
    public enum PauseLabelPosition { TopRight, TopLeft, BottomRight, BottomLeft }
}
