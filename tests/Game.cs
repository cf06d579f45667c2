using AccessibilityCore;
using AccessibilityMod;
using UnityEngine;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the plug-in once for the test process, as the example does, since Awake patches the game
/// each time it runs and the settings are static. Each test starts from the defaults.
/// </summary>
internal static class Game {
    static Game() { Host.Load(true); }
    internal static void Reset() {
        ModSettings.EnabledSetting.Value = true;
        ModSettings.PauseLabelPositionSetting.Value = PauseLabelPosition.TopRight;
        ModSettings.NeutralPogoSpeedSetting.Value = ModSettings.DefaultNeutralPogoSpeed;
        ModSettings.DiveDashSpeedSetting.Value = ModSettings.DefaultDiveDashSpeed;
        ModSettings.SpeedToggleHotkeySetting.Value = false;
        ModSettings.HotkeySetting.Value = KeyCode.None;
        SpeedToggle.SpeedDisabled = false;
        GameManager.instance.isPaused = false;
        PlayerData.instance!.hasDash = true;
        GlobalSettings.Gameplay.HunterCrest!.IsEquipped = true;
        Host.Hero.cState = new();
        Host.Hero.rb2d!.linearVelocity = default;
        Time.unscaledTime += 10f;
    }
}
