/*
 * Loads the mod under BepInEx and patches the game with Harmony. Each frame, Update handles the
 * speed-toggle hotkey and refreshes the HUD. The hotkey flips the shared SpeedToggle.SpeedDisabled
 * flag, which DiveDashSpeedEffect reads after every HeroController.FixedUpdate before raising and
 * capping a grounded sprint's horizontal speed.
 */
using BepInEx;using BepInEx.Bootstrap;using HarmonyLib;using System;using System.Reflection;using System.Runtime.CompilerServices;using UnityEngine;

namespace AccessibilityMod {
    [BepInPlugin(PluginGuid, PluginName, PluginVersion)][BepInDependency(ModMenuGuid, BepInDependency.DependencyFlags.SoftDependency)][ModMenuIgnore]
    public class AccessibilityPlugin : BaseUnityPlugin {
        internal const string PluginGuid="example.AccessibilityMod";internal const string PluginName="example.AccessibilityMod"; internal const string PluginVersion="1.1.3"; private const string ModMenuGuid="org.silksong-modding.modmenu";
        /// <summary>
        /// Settings are bound first because the patch, the hotkey handler and the HUD all read the
        /// static entries that BindSettings assigns.
        /// </summary>
        private AccessibilityCore.PauseHud? hud;private void Awake() { AccessibilityCore.ModSettings.BindSettings(Config); new Harmony(PluginGuid).PatchAll(); hud = new AccessibilityCore.PauseHud(); TryRegisterModMenu(); Logger.LogInfo($"{PluginName} {PluginVersion} loaded."); }
        private void Update() { HandleSpeedToggleHotkey(); hud?.Refresh(); }
        /// <summary>
        /// Turning off the master switch or the hotkey setting clears SpeedDisabled, so boosts
        /// cannot stay off from an earlier press. The flag flips only on the frame the key goes
        /// down.
        /// </summary>
        private void HandleSpeedToggleHotkey() {if (!AccessibilityCore.ModSettings.EnabledSetting.Value) { AccessibilityCore.SpeedToggle.SpeedDisabled=false; return; }if (!AccessibilityCore.ModSettings.SpeedToggleHotkeySetting.Value) { AccessibilityCore.SpeedToggle.SpeedDisabled=false; return; }KeyCode key=AccessibilityCore.ModSettings.HotkeySetting.Value;if (key == KeyCode.None || !Input.GetKeyDown(key)) { return; }AccessibilityCore.SpeedToggle.SpeedDisabled=!AccessibilityCore.SpeedToggle.SpeedDisabled; hud?.SetSpeedDisabled(AccessibilityCore.SpeedToggle.SpeedDisabled); }
        private void TryRegisterModMenu() {if (!Chainloader.PluginInfos.ContainsKey(ModMenuGuid)) { Logger.LogInfo("Silksong.ModMenu not installed; the in-game Mod Menu is unavailable (settings remain editable in BepInEx/config).");
 return; } try { RegisterModMenu(); } catch (Exception ex) { Logger.LogWarning($"Failed to register the Mod Menu: {ex}"); }}
        /// <summary>
        /// Keeping this call out of line means ModMenuBuilder is compiled, and its optional
        /// dependency resolved, only after the presence check passes and inside the caller's try.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] private static void RegisterModMenu() { AccessibilityCore.ModMenuBuilder.Register(); } }
    [HarmonyPatch(typeof(HeroController),"FixedUpdate")]internal static class DiveDashSpeedEffect { private const float SprintSpeedRatio=2.121212f;
        /// <summary>
        /// The boost needs the master switch on, the toggle not set, dash unlocked and any of the
        /// three hunter crests equipped.
        /// </summary>
        private static bool IsEnabled => AccessibilityCore.ModSettings.EnabledSetting.Value && !AccessibilityCore.SpeedToggle.SpeedDisabled && PlayerData.instance != null && PlayerData.instance.hasDash && IsHunterCrestEquipped;
        private static bool IsHunterCrestEquipped { get { ToolCrest? crest=GlobalSettings.Gameplay.HunterCrest;ToolCrest? crest2=GlobalSettings.Gameplay.HunterCrest2;ToolCrest? crest3=GlobalSettings.Gameplay.HunterCrest3;
 return (crest != null && crest.IsEquipped) || (crest2 != null && crest2.IsEquipped) || (crest3 != null && crest3.IsEquipped); } }
        [HarmonyPostfix] private static void BoostSprintSpeed(HeroController __instance) { if (!IsEnabled || !__instance.cState.isSprinting || !__instance.cState.onGround || __instance.cState.downAttacking || __instance.cState.isBinding
 || __instance.IsSprintMasterActive || __instance.IsUsingQuickening) { return; } float boost = AccessibilityCore.ModSettings.DiveDashSpeedSetting.Value; if (boost <= 0f) { return; }
 Rigidbody2D? body = __instance.rb2d; if (body == null) { return; } Vector2 velocity = body.linearVelocity; float speed = Mathf.Abs(velocity.x); if (speed <= 0f) { return; }
 // Extra speed is added only when moving the way the hero faces, not dashing and below DASH_SPEED.
 // Example with a RUN_SPEED of 10 and a boost of 0.23: 2.3 is added, and the cap is 10 × (2.121212
 // + 0.23) ≈ 23.51.
 if (velocity.x > 0f == __instance.cState.facingRight && !__instance.cState.dashing && speed < __instance.DASH_SPEED) { float extra=__instance.RUN_SPEED*boost;
 velocity.x += Mathf.Sign(velocity.x) * extra; speed = Mathf.Abs(velocity.x); } float cap=__instance.RUN_SPEED*(SprintSpeedRatio+boost); if (speed > cap) { velocity.x = Mathf.Sign(velocity.x)*cap; }body.linearVelocity=velocity; }}}
