/*
 * Draws the mod's TextMeshPro labels: while the game is paused, lines saying which settings differ
 * from their defaults, and after each hotkey toggle, a fading notice at the bottom right. Refresh,
 * called each frame by the plugin, rebuilds the list of lines. Render then grows a pooled set of
 * text objects to match, hides the spare ones and lays the lines out. The notice is placed first
 * so that a bottom-right settings block can start above it, and each placed line has its accented
 * glyphs cropped.
 */
using System;using System.Collections.Generic;using System.Globalization;using System.Text;using TMProOld;
using UnityEngine;namespace AccessibilityCore { internal sealed class PauseHud { private readonly struct LabelSegment { internal readonly string Text; internal readonly string? Color; internal LabelSegment(string text, string? color) { Text = text; Color = color; }} private readonly struct LabelLine { internal readonly List<LabelSegment> Segments; internal readonly float Scale; internal readonly float Alpha; internal LabelLine(List<LabelSegment> segments, float scale, float alpha) { Segments = segments; Scale = scale; Alpha = alpha; }}
 private const float FontSize = 40f; private const float PauseLineScale = 0.075f; private const float NoticeScale = 0.115f; private const float LineSpacing = 0.12f; private const float RightX = 14.5f; private const float LeftX = -14.5f;
 private const float TopY = 8.25f; private const float BottomY = -8.25f; private const float NoticeHoldSeconds = 4f; private const float NoticeFadeSeconds = 1f; private const float AccentTrim = 0.12f; private const string TitleColor = "FFCC33";
 private const string ValueColor = "66D0FF"; private static readonly CultureInfo Culture=CultureInfo.InvariantCulture; private readonly LabelPositioner positioner=new(); private readonly List<TextMeshPro> texts=new(); private readonly List<LabelLine> lines=new(); private GameObject? hudRoot; private bool speedDisabled;
 /// <summary>
 /// noticeEndTime starts at -1, so no notice shows before the first toggle. Each toggle restarts a
 /// 5-second window, 4 seconds at full opacity and 1 second fading, measured with Time.unscaledTime
 /// so a zero time scale does not stop it.
 /// </summary>
 private float noticeEndTime=-1f; internal void SetSpeedDisabled(bool disabled) { speedDisabled = disabled; noticeEndTime = UnityEngine.Time.unscaledTime + NoticeHoldSeconds + NoticeFadeSeconds; }internal void Refresh() {if (!EnsureHud()) {return;}if (!ModSettings.EnabledSetting.Value) { HideAll(); return; }
 // Lines before settingsCount are settings lines, and the one after them, if any, is the notice.
 // With 0.4 seconds left, alpha is 0.4 / 1 = 0.4; with 3 seconds left it stays 1.
 lines.Clear();if (IsPaused()) {AddSettingsLines();}int settingsCount = lines.Count;float remaining = noticeEndTime - UnityEngine.Time.unscaledTime;if (remaining > 0f) { float alpha = remaining < NoticeFadeSeconds ? remaining / NoticeFadeSeconds : 1f;
 List<LabelSegment> segments = new List<LabelSegment> { new LabelSegment("AccessibilityMod", TitleColor), new LabelSegment(speedDisabled ? " Speed Disabled" : " Speed Enabled", null), }; lines.Add(new LabelLine(segments, NoticeScale, alpha)); }
// Unity's null check also treats a destroyed root as null. In that case the pooled texts created
// under the old root are dropped and a new root is made. If creation fails, Refresh draws nothing
// this frame.
Render(settingsCount); }private bool EnsureHud() {if (hudRoot != null) {return true; }texts.Clear(); hudRoot = HudRoot.Create("AccessibilityModHud"); return hudRoot != null; }
 private void HideAll() {for (int index = 0; index < texts.Count; index++) { HudText.Hide(texts[index]); }}private static bool IsPaused() {GameManager manager = GameManager.instance;return manager != null && manager.IsGamePaused(); }
 private void AddSettingsLines() {float pogo = ModSettings.NeutralPogoSpeedSetting.Value; float diveDash = ModSettings.DiveDashSpeedSetting.Value; bool pogoChanged = UnityEngine.Mathf.Abs(pogo - ModSettings.DefaultNeutralPogoSpeed) > 0.0001f; bool diveDashChanged = UnityEngine.Mathf.Abs(diveDash - ModSettings.DefaultDiveDashSpeed) > 0.0001f; bool hotkeyOn = ModSettings.SpeedToggleHotkeySetting.Value;
 if (!pogoChanged && !diveDashChanged && !hotkeyOn) {lines.Add(new LabelLine(new List<LabelSegment>{ new LabelSegment("AccessibilityMod", TitleColor), new LabelSegment(" set to ", null), new LabelSegment("Default", ValueColor), new LabelSegment(".", null), }, PauseLineScale, 1f)); return; }
 lines.Add(new LabelLine(new List<LabelSegment>{ new LabelSegment("AccessibilityMod", TitleColor), }, PauseLineScale, 1f)); if (pogoChanged) {lines.Add(new LabelLine(new List<LabelSegment>{ new LabelSegment("NeutralPogoSpeed changed to ", null), new LabelSegment(pogo.ToString("0.00", Culture), ValueColor), new LabelSegment(".", null), }, PauseLineScale, 1f));}
 if (diveDashChanged) {lines.Add(new LabelLine(new List<LabelSegment>{ new LabelSegment("DivedashSpeed changed to ", null), new LabelSegment(diveDash.ToString("0.00", Culture), ValueColor), new LabelSegment(".", null), }, PauseLineScale, 1f)); }if (hotkeyOn) { KeyCode key = ModSettings.HotkeySetting.Value;
 // Texts are kept and reused across frames. If HudText.Create returns null, Render stops without
 // placing anything this frame.
 lines.Add(new LabelLine(new List<LabelSegment>{ new LabelSegment("Speed Toggle Hotkey is ", null), new LabelSegment("On", ValueColor), new LabelSegment(key == KeyCode.None ? "." : $" ({key}).", null), }, PauseLineScale, 1f)); }}private void Render(int settingsCount) { float noticeTop;while (texts.Count < lines.Count) { TextMeshPro text = HudText.Create(hudRoot!, "Line"+texts.Count);
 // With no notice, BottomY is returned, so a bottom-right block starts at the usual bottom edge.
 // Otherwise the notice is stacked upward from BottomY and the edge just above it is returned.
 if (text == null) { return; }texts.Add(text); }for (int index = lines.Count; index < texts.Count; index++) {HudText.Hide(texts[index]); }noticeTop = PlaceNotice(settingsCount);PlaceSettingsLines(settingsCount, noticeTop); }private float PlaceNotice(int settingsCount) {if (lines.Count == settingsCount) {return BottomY; }
 return PlaceLine(settingsCount, RightX, BottomY, false, false); }private void PlaceSettingsLines(int count, float noticeTop) { if (count == 0) { return; }AccessibilityMod.PauseLabelPosition position=ModSettings.PauseLabelPositionSetting.Value;bool fromTop = position != AccessibilityMod.PauseLabelPosition.BottomRight && position != AccessibilityMod.PauseLabelPosition.BottomLeft;
 bool alignLeft = position == AccessibilityMod.PauseLabelPosition.TopLeft || position == AccessibilityMod.PauseLabelPosition.BottomLeft; float x = alignLeft ? LeftX : RightX; float y = fromTop ? TopY : BottomY;
 // Only the bottom-right block shares a corner with the notice, so its start is raised to at least
 // noticeTop to avoid overlapping it.
 y = positioner.KeepInView(position, y, hudRoot!.GetComponentInParent<Camera>()); if (position == AccessibilityMod.PauseLabelPosition.BottomRight) { y = UnityEngine.Mathf.Max(y, noticeTop); }
 // Bottom stacks are built from the last line upward, so the title at index 0 still ends up on
 // top.
 int start = fromTop ? 0 : count - 1, step=fromTop?1:-1; for (int index=start; index >= 0 && index < count; index += step) { y = PlaceLine(index, x, y,alignLeft,fromTop); }}
 private float PlaceLine(int index, float x, float y, bool alignLeft, bool fromTop) {LabelLine line = lines[index]; TextMeshPro text = texts[index];text.gameObject.SetActive(true);text.transform.localScale = new Vector3(line.Scale, line.Scale, 1f);text.fontSize = FontSize; text.richText = true; text.color = new Color(1f, 1f, 1f, line.Alpha);text.text = BuildRichText(line.Segments, line.Alpha);text.ForceMeshUpdate();
 Bounds bounds = text.bounds; float anchorX = alignLeft ? bounds.min.x : bounds.max.x; float anchorY = fromTop ? bounds.max.y : bounds.min.y;
// The chosen bounds edge times Scale is subtracted so that edge lands on x and y. Example:
// right-aligned, with bounds.max.x 100 and Scale 0.075, the position is 14.5 - 7.5 = 7. The return
// value is the next line's edge, moved by height times Scale plus 0.12.
text.transform.position = new Vector3(x - anchorX * line.Scale, y - anchorY * line.Scale, 0f); TrimAccents(text); float advance = bounds.size.y * line.Scale + LineSpacing; if (!fromTop) { return y + advance; }return y - advance; }private static string BuildRichText(List<LabelSegment> segments, float alpha) {
// Alpha becomes a two-digit hex byte that is appended to colored tags only when it is below 1. For
// example, 0.4 gives 102, which is "66", producing "<color=#66D0FF66>". Uncolored segments fade
// through text.color instead.
string alphaHex = UnityEngine.Mathf.Clamp(UnityEngine.Mathf.RoundToInt(alpha * 255f), 0, 255).ToString("X2"); StringBuilder builder = new StringBuilder();foreach (LabelSegment segment in segments) { string value = TextFormatter.ToAccentedUpper(segment.Text); if (segment.Color != null) { builder.Append("<color=#").Append(segment.Color); if (alpha < 1f) { builder.Append(alphaHex); }
builder.Append('>').Append(value).Append("</color>"); } else { builder.Append(value); }} return builder.ToString(); }private static bool IsAccented(char character) { switch (character) {case'Ò': case'Ù':
return true; }return character == 'Ý'; }
/// <summary>
/// Finds the highest top and lowest bottom over the visible glyphs that IsAccented rejects, reading
/// each quad's top from vertices 1 and 2 and its bottom from vertices 0 and 3. If no visible glyph
/// is unaccented, nothing changes.
/// </summary>
private static void TrimAccents(TextMeshPro text) { try { TMP_TextInfo info = text.textInfo; if (info == null || info.characterCount == 0) { return; }float top = float.NegativeInfinity; float bottom = float.PositiveInfinity;for (int index = 0; index < info.characterCount; index++) { TMP_CharacterInfo character = info.characterInfo[index];if (!character.isVisible || IsAccented(character.character)) {continue;}Vector3[] vertices = info.meshInfo[character.materialReferenceIndex].vertices;int vertex = character.vertexIndex; float charTop = UnityEngine.Mathf.Max(vertices[vertex + 1].y, vertices[vertex + 2].y);
// Accented glyphs are cut 12% of that height below the top: a top of 10 and a bottom of 0 give a
// limit of 8.8.
float charBottom = UnityEngine.Mathf.Min(vertices[vertex].y, vertices[vertex + 3].y);if (charTop > top) { top = charTop; }if (charBottom < bottom) { bottom = charBottom; }}if (float.IsNegativeInfinity(top)) { return; }float limit = bottom < top ? top - (top - bottom) * AccentTrim : top;
bool changed = false;for (int index = 0; index < info.characterCount; index++) { TMP_CharacterInfo accent = info.characterInfo[index];if (!accent.isVisible || !IsAccented(accent.character)) { continue; }TMP_MeshInfo mesh = info.meshInfo[accent.materialReferenceIndex]; int vertex = accent.vertexIndex;
// Both top corners of each accented quad are clamped, then the vertices and UV0 are pushed to the
// mesh. Any exception is swallowed.
ClampVertex(mesh.vertices, mesh.uvs0, vertex, vertex+1, limit); ClampVertex(mesh.vertices, mesh.uvs0, vertex+3, vertex+2, limit); changed = true; }if (changed) { text.UpdateVertexData(TMP_VertexDataUpdateFlags.Vertices | TMP_VertexDataUpdateFlags.Uv0); } } catch { }}
/// <summary>
/// Moves a top vertex down to limit and shifts its V coordinate by the same fraction, so the glyph
/// is cropped rather than squashed. Example: bottom y 0, top y 12 and limit 8.8 give a ratio of
/// 0.733, so a V range of 0.2 to 0.5 becomes 0.2 + 0.733 × 0.3 = 0.42.
/// </summary>
private static void ClampVertex(Vector3[] vertices, Vector2[] uvs, int bottomIndex, int topIndex, float limit) { float topY = vertices[topIndex].y; float bottomY = vertices[bottomIndex].y; if (topY <= limit || topY <= bottomY) { return; } float ratio = (limit - bottomY) / (topY - bottomY);
vertices[topIndex] = new Vector3(vertices[topIndex].x, limit, vertices[topIndex].z); uvs[topIndex] = new Vector2(uvs[topIndex].x, uvs[bottomIndex].y + ratio * (uvs[topIndex].y - uvs[bottomIndex].y)); }}}
