/*
 * Checks the horizontal velocity the hero has after "sprint" frames. The boost grows each step up
 * to a cap, and it is absent under each listed condition. The hotkey flips
 * SpeedToggle.SpeedDisabled, which goes back to false once the hotkey or the mod is turned off.
 */
using AccessibilityCore;
using UnityEngine;

public sealed class SpeedTests {
    public SpeedTests() { Game.Reset(); }

    private static float Sprint() {
        Host.Frame("sprint");
        return Host.Hero.rb2d!.linearVelocity.x;
    }

    [Fact]
    public void SprintGainsRunSpeedTimesTheBoostEachStepUpToTheCap() {
        // A single sprint from reset gives run speed 8 times 1.23.
        Assert.Equal(8f * 1.23f, Sprint(), 3);
        for (int step = 0; step < 10; step++) { Sprint(); }
        // This is the twelfth sprint, by which point the value has stopped growing.
        Assert.Equal(8f * (2.121212f + 0.23f), Sprint(), 3);
    }

    [Theory]
    [InlineData("no dash")]
    [InlineData("no crest")]
    [InlineData("against the facing")]
    [InlineData("mod off")]
    [InlineData("switched off by the hotkey")]
    public void NoBoost(string condition) {
        // A negative start means the hero is moving against the way it faces.
        float start = condition == "against the facing" ? -8f : 8f;
        Host.Hero.rb2d!.linearVelocity = new(start, 0f);
        if (condition == "no dash") { PlayerData.instance!.hasDash = false; }
        if (condition == "no crest") { GlobalSettings.Gameplay.HunterCrest!.IsEquipped = false; }
        if (condition == "mod off") { ModSettings.EnabledSetting.Value = false; }
        if (condition == "switched off by the hotkey") {
            ModSettings.SpeedToggleHotkeySetting.Value = true;
            ModSettings.HotkeySetting.Value = KeyCode.F8;
            Host.Frame("F8");
        }
        // Exact equality: the velocity must come back unchanged.
        Assert.Equal(start, Sprint());
    }

    [Fact]
    public void HotkeySwitchesTheBoostsOffAndOnAndTheySwitchBackOnWhenTheKeyStopsWorking() {
        ModSettings.SpeedToggleHotkeySetting.Value = true;
        ModSettings.HotkeySetting.Value = KeyCode.F8;
        Host.Frame("F8");
        Assert.True(SpeedToggle.SpeedDisabled);
        Host.Frame("F8");
        Assert.False(SpeedToggle.SpeedDisabled);
        // A third press leaves the boosts disabled before the hotkey setting is turned off.
        Host.Frame("F8");
        ModSettings.SpeedToggleHotkeySetting.Value = false;
        Host.Frame("");
        // Turning the hotkey setting off clears the disabled state on the next frame.
        Assert.False(SpeedToggle.SpeedDisabled);
        ModSettings.SpeedToggleHotkeySetting.Value = true;
        Host.Frame("F8");
        ModSettings.EnabledSetting.Value = false;
        Host.Frame("");
        // Switching the mod off clears it the same way.
        Assert.False(SpeedToggle.SpeedDisabled);
    }
}
