/*
 * Adds an entry to the in-game mod menu. Its button builds a settings screen the first time it is
 * submitted. Each widget starts from the current ModSettings value and writes back to it whenever
 * it changes. The two speed sliders share one list of steps and map a stored float to the nearest
 * step index. The reset button writes the defaults into the settings and then pushes them into the
 * widgets, because the widgets do not read the settings again.
 */
namespace AccessibilityCore{using System;
using System.Collections.Generic;
using System.Globalization;
using Silksong.ModMenu.Elements;
using Silksong.ModMenu.Models;
using Silksong.ModMenu.Screens;
using UnityEngine;internal static class ModMenuBuilder{
/// <summary>
/// StepSize and MaxSpeed fix the slider range. MenuTitle is both the screen heading and the key the
/// entry is registered under in the mod menu registry.
/// </summary>
private const float StepSize = 0.01f;private const float MaxSpeed = 1f;private const string MenuTitle = "Accessibility Mod";
 /// <summary>
 /// The registry gets a factory rather than a button, so each call it makes to CreateMenuButton
 /// produces a new button with its own lazily built screen.
 /// </summary>
 internal static void Register() {Silksong.ModMenu.Registry.AddModMenu(MenuTitle, CreateMenuButton);}
 /// <summary>
 /// The screen is built on first open and then reused, so widgets read the settings only once.
 /// Later changes must be pushed into the widgets, as the reset does.
 /// </summary>
 private static SelectableElement CreateMenuButton() {Silksong.ModMenu.Elements.TextButton button=new(MenuTitle);AbstractMenuScreen? screen=null;
 // The screen is captured by this closure, so it is shared only by submits of this one button.
 button.OnSubmit+=()=>{if (screen==null) {screen=BuildScreen();}MenuScreenNavigation.Show(screen);};return button; }
/// <summary>
/// Elements appear in the order they are added. Each one is seeded from a setting before its change
/// handler is attached.
/// </summary>
private static AbstractMenuScreen BuildScreen() {SimpleMenuScreen menuScreen=new(MenuTitle);
 // Both sliders use this one step list, so ClosestIndex and the models agree on what each index
 // means. InvariantCulture keeps the decimal point a dot in every locale, for example 0.4 is shown
 // as "0.40".
 List<float> steps=BuildSliderSteps();ChoiceElement<bool> enabledChoice=new("Enabled",ChoiceModels.ForBool("Off","On"),"Master toggle for the whole mod.")
 {Value=ModSettings.EnabledSetting.Value};enabledChoice.OnValueChanged+=value=>{ModSettings.EnabledSetting.Value=value;};menuScreen.Add(enabledChoice);ChoiceElement<AccessibilityMod.PauseLabelPosition> positionChoice=new("Pause Label Position",ChoiceModels.ForNamedValues([
 (AccessibilityMod.PauseLabelPosition.TopRight,"Top Right"),(AccessibilityMod.PauseLabelPosition.TopLeft,"Top Left"),(AccessibilityMod.PauseLabelPosition.BottomRight,"Bottom Right"),
 (AccessibilityMod.PauseLabelPosition.BottomLeft,"Bottom Left")]),"Corner used for the AccessibilityMod label.")
 {Value=ModSettings.PauseLabelPositionSetting.Value};positionChoice.OnValueChanged+=value=>{ModSettings.PauseLabelPositionSetting.Value=value;};menuScreen.Add(positionChoice);ListSliderModel<float> pogoModel=new(steps){DisplayFn=(index,value)=>value.ToString("0.00",CultureInfo.InvariantCulture)};
 // The slider holds an index into the step list, so a stored value between steps is shown at the
 // nearest step.
 SliderElement<float> pogoSlider=new("Neutral Pogo Speed",pogoModel);pogoModel.Index=ClosestIndex(steps,ModSettings.NeutralPogoSpeedSetting.Value);pogoSlider.OnValueChanged+=value=>{ModSettings.NeutralPogoSpeedSetting.Value=value;};menuScreen.Add(pogoSlider);ListSliderModel<float> diveDashModel=new(steps){DisplayFn=(index,value)=>value.ToString("0.00",CultureInfo.InvariantCulture)};
 // The dive-dash slider mirrors the pogo slider. The hotkey toggle and the key binding are plain
 // value widgets with write-back handlers.
 SliderElement<float> diveDashSlider=new("Dive-dash Speed",diveDashModel);diveDashModel.Index=ClosestIndex(steps,ModSettings.DiveDashSpeedSetting.Value);diveDashSlider.OnValueChanged+=value=>{ModSettings.DiveDashSpeedSetting.Value=value;};menuScreen.Add(diveDashSlider);ChoiceElement<bool> hotkeyChoice=new("Speed Toggle Hotkey",ChoiceModels.ForBool("Off","On"),
 "Hotkey to turn off mod's speed boosts.") {Value=ModSettings.SpeedToggleHotkeySetting.Value};hotkeyChoice.OnValueChanged+=value=>{ModSettings.SpeedToggleHotkeySetting.Value=value;};menuScreen.Add(hotkeyChoice);KeyBindElement keyBinding=new KeyBindElement("Key")
 {Value=ModSettings.HotkeySetting.Value};keyBinding.OnValueChanged+=value=>{ModSettings.HotkeySetting.Value=value;};menuScreen.Add(keyBinding);Silksong.ModMenu.Elements.TextButton resetButton=new("Set to Default");resetButton.OnSubmit+=()=>
 {ModSettings.NeutralPogoSpeedSetting.Value=ModSettings.DefaultNeutralPogoSpeed;ModSettings.DiveDashSpeedSetting.Value=ModSettings.DefaultDiveDashSpeed;ModSettings.SpeedToggleHotkeySetting.Value=ModSettings.DefaultSpeedToggleEnabled;ModSettings.HotkeySetting.Value=ModSettings.DefaultHotkey;ModSettings.PauseLabelPositionSetting.Value=AccessibilityMod.PauseLabelPosition.TopRight;positionChoice.Value=AccessibilityMod.PauseLabelPosition.TopRight;
 // Enabled is left alone by the reset. Setting each model's Index is what makes the sliders show
 // the defaults. For example, a default of 0.23 maps to index 23.
 pogoModel.Index=ClosestIndex(steps,ModSettings.DefaultNeutralPogoSpeed);diveDashModel.Index=ClosestIndex(steps,ModSettings.DefaultDiveDashSpeed);hotkeyChoice.Value=ModSettings.DefaultSpeedToggleEnabled;keyBinding.Value=ModSettings.DefaultHotkey;};menuScreen.Add(resetButton);return menuScreen;}
/// <summary>
/// Gives 101 steps from 0.00 to 1.00. Rounding to two decimals removes float drift, such as 3 ×
/// 0.01 landing just off 0.03.
/// </summary>
private static List<float> BuildSliderSteps() {const float min=0f;const float max=MaxSpeed;int count=(int)Math.Round((max-min)/StepSize)+1;List<float> steps=new(count);for (int index=0;index<count;index++){
 // Ties keep the lower index, values outside 0–1 snap to the nearest end, and an empty list gives
 // 0.
 steps.Add((float)Math.Round(min+(index*StepSize),2));}return steps;}private static int ClosestIndex(List<float> steps,float value) {int best=0;float bestDistance=float.MaxValue;for (int index=0;index<steps.Count;index++) {
 // The strict less-than is what makes the first of two equal distances win. For example, 0.234 is
 // 0.004 from step 23 (0.23) and 0.006 from step 24, so the result is 23.
 float distance=Math.Abs(steps[index]-value);if (distance<bestDistance) {bestDistance=distance;best = index; }}return best; }}}
