/*
 * Drives the mod menu with "menu Label = value" commands, then reads each shown element's label
 * and displayed text. This checks that changes reach the settings and the config file, and that
 * Set to Default restores everything except Enabled.
 */
using AccessibilityCore;
using AccessibilityMod;
using Silksong.ModMenu.Screens;
using UnityEngine;

public sealed class MenuTests {
    public MenuTests() { Game.Reset(); }

    private static Dictionary<string, string> Menu(string command) {
        Host.Frame(command);
        // The cast assumes a SimpleMenuScreen is being shown. ToDictionary throws if two labels
        // are the same.
        return ((SimpleMenuScreen)MenuScreenNavigation.Shown!).Elements.ToDictionary(element => element.Label, element => element.Shown);
    }

    [Fact]
    public void ChangesReachTheSettingsAndTheFileAndSetToDefaultPutsAllButEnabledBack() {
        Menu("menu Dive-dash Speed = 0.40");
        Menu("menu Pause Label Position = Bottom Left");
        Menu("menu Enabled = Off");
        Menu("menu Key = F8");
        Assert.Equal((0.4f, PauseLabelPosition.BottomLeft, false, KeyCode.F8), (ModSettings.DiveDashSpeedSetting.Value, ModSettings.PauseLabelPositionSetting.Value, ModSettings.EnabledSetting.Value, ModSettings.HotkeySetting.Value));
        string config = File.ReadAllText("BepInEx/config/example.AccessibilityMod.cfg");
        // The file stores 0.4, not the "0.40" the slider displays.
        Assert.Contains("Dive-dash Speed = 0.4\n", config);
        Assert.Contains("Pause Label Position = BottomLeft\n", config);
        Assert.Contains("Key = F8\n", config);
        Dictionary<string, string> shown = Menu("menu Set to Default");
        // Enabled stays Off after the reset, both on screen and in the settings.
        Assert.Equal(("0.23", "Top Right", "Off", "None"), (shown["Dive-dash Speed"], shown["Pause Label Position"], shown["Enabled"], shown["Key"]));
        Assert.Equal((0.23f, PauseLabelPosition.TopRight, false, KeyCode.None), (ModSettings.DiveDashSpeedSetting.Value, ModSettings.PauseLabelPositionSetting.Value, ModSettings.EnabledSetting.Value, ModSettings.HotkeySetting.Value));
    }
}
