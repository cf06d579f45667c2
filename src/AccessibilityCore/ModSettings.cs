/*
 * Declares the mod's BepInEx configuration entries and their defaults. BindSettings must run
 * before any entry is read, because each static ConfigEntry field stays null until it is bound.
 * The HUD compares the current speed values with the default constants to decide which lines to
 * show.
 */
using BepInEx.Configuration;
namespace AccessibilityCore { internal static class ModSettings { internal const float DefaultNeutralPogoSpeed = 0.25f; internal const float DefaultDiveDashSpeed = 0.23f; internal const bool DefaultSpeedToggleEnabled = false; internal const UnityEngine.KeyCode
DefaultHotkey = UnityEngine.KeyCode.None; internal static ConfigEntry<AccessibilityMod.PauseLabelPosition> PauseLabelPositionSetting; internal static ConfigEntry<bool> EnabledSetting; internal static ConfigEntry<float> NeutralPogoSpeedSetting; internal static ConfigEntry<float> DiveDashSpeedSetting;
 internal static ConfigEntry<bool> SpeedToggleHotkeySetting; internal static ConfigEntry<UnityEngine.KeyCode> HotkeySetting; internal static void BindSettings(ConfigFile config) {EnabledSetting = config.Bind("General", "Enabled", true, "Master toggle for the Accessibility Mod.");
PauseLabelPositionSetting = config.Bind("General", "Pause Label Position", AccessibilityMod.PauseLabelPosition.TopRight, "Corner used for the AccessibilityMod label.");
// Both speed entries are limited to the range 0 to 1 by AcceptableValueRange. For dive-dash, 0
// turns the boost off, because the sprint patch returns when the value is not above zero.
NeutralPogoSpeedSetting = config.Bind("Speed", "Neutral Pogo Speed", DefaultNeutralPogoSpeed, new ConfigDescription("Speed boost applied before dash (0 = off)", new AcceptableValueRange<float>(0f, 1f)));
DiveDashSpeedSetting = config.Bind("Speed", "Dive-dash Speed", DefaultDiveDashSpeed, new ConfigDescription("Speed boost applied after dash while sprinting (0 = off).", new AcceptableValueRange<float>(0f, 1f)));
SpeedToggleHotkeySetting = config.Bind("Hotkey", "Speed Toggle Hotkey", DefaultSpeedToggleEnabled, "Hotkey to turn off mod's speed boosts.");
HotkeySetting = config.Bind("Hotkey", "Key", DefaultHotkey, "Key to toggle speed boosts.");
}}}
