using System;

namespace AccessibilityMod {
    /// <summary>
    /// The Mod Menu leaves out of the menus it builds by itself any class marked with an attribute of
    /// this name, so the plug-in declares its own and Silksong.ModMenu stays a soft dependency.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class ModMenuIgnoreAttribute : Attribute { }
}
