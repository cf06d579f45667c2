/*
 * Checks the text lines drawn while the game is paused: their wording, their order, where they sit
 * against the view edges, the hotkey notice and its fade, the trimmed accent glyph, and rebuilding
 * after the HUD is destroyed. Each test drives frames through Host.Frame command strings and reads
 * back the current lines. Positions are world units, made from the transform position plus the
 * mesh bounds scaled by localScale.
 */
using System.Text.RegularExpressions;
using AccessibilityCore;
using AccessibilityMod;
using TMProOld;
using UnityEngine;

public sealed class HudTests {
    /// <summary>
    /// xUnit makes a new instance for every test, so each test starts from reset game state and
    /// default settings.
    /// </summary>
    public HudTests() { Game.Reset(); }

    private static List<TextMeshPro> Lines(string frame) {
        Host.Frame(frame);
        // The list is a snapshot. A later frame can change or destroy these objects.
        return Host.HudLines().ToList();
    }
    /// <summary>
    /// Removes rich-text tags so only the visible text is compared. For example,
    /// "&lt;color=#FFCC33&gt;A&lt;/color&gt; B" becomes "A B".
    /// </summary>
    private static string Plain(TextMeshPro line) => Regex.Replace(line.text, "<[^>]*>", "");
    /// <summary>
    /// Only the line's own localScale is applied, so these edges hold while the parents add no
    /// scale or rotation.
    /// </summary>
    private static float Top(TextMeshPro line) => line.transform.position.y + line.bounds.max.y * line.transform.localScale.y;
    private static float Bottom(TextMeshPro line) => line.transform.position.y + line.bounds.min.y * line.transform.localScale.y;

    [Fact]
    public void PausedWithTheDefaultsShowsOneLineAtTheTopRightInsideTheView() {
        TextMeshPro line = Assert.Single(Lines("pause"));
        Assert.Equal("<color=#FFCC33>ACCESSIBILITÝMÒD</color> SET TÒ <color=#66D0FF>DEFAÙLT</color>.", line.text);
        // The right edge of the text is checked through its bounds, against x 14.5 and a top edge
        // of 8.
        Assert.Equal(14.5f, line.transform.position.x + line.bounds.max.x * line.transform.localScale.x, 3);
        Assert.Equal(8f, Top(line), 3);
        // Resuming must clear every line.
        Assert.Empty(Lines("resume"));
    }

    [Theory]
    [InlineData(PauseLabelPosition.TopLeft, 8f)]
    [InlineData(PauseLabelPosition.BottomLeft, -8f)]
    public void ChangedSettingsListTheTitleOnTopThenEachChange(PauseLabelPosition position, float edge) {
        ModSettings.PauseLabelPositionSetting.Value = position;
        ModSettings.NeutralPogoSpeedSetting.Value = 0.5f;
        ModSettings.DiveDashSpeedSetting.Value = 0.4f;
        ModSettings.SpeedToggleHotkeySetting.Value = true;
        ModSettings.HotkeySetting.Value = KeyCode.F8;
        List<TextMeshPro> lines = Lines("pause");
        // The changed position gets no line of its own. Only the speeds and the hotkey are listed,
        // each after the title.
        Assert.Equal(["ACCESSIBILITÝMÒD", "NEÙTRALPÒGÒSPEED CHANGED TÒ 0.50.", "DIVEDASHSPEED CHANGED TÒ 0.40.", "SPEED TÒGGLE HÒTKEÝ IS ÒN (F8)."], lines.Select(Plain));
        // List order must match top-to-bottom screen order.
        Assert.Equal(lines.OrderByDescending(Top), lines);
        // Left-aligned lines share their pivot x rather than a bounds edge.
        Assert.All(lines, line => Assert.Equal(-14.5f, line.transform.position.x, 3));
        Assert.Equal(edge, position == PauseLabelPosition.TopLeft ? Top(lines[0]) : Bottom(lines[^1]), 3);
    }

    [Fact]
    public void NoticeSitsUnderTheBottomRightLinesThenFadesOut() {
        ModSettings.PauseLabelPositionSetting.Value = PauseLabelPosition.BottomRight;
        ModSettings.SpeedToggleHotkeySetting.Value = true;
        ModSettings.HotkeySetting.Value = KeyCode.F8;
        // Pausing and pressing the hotkey happen in one frame, and the notice is added as the last
        // line.
        List<TextMeshPro> lines = Lines("pause F8");
        TextMeshPro notice = lines[^1];
        Assert.Equal(["ACCESSIBILITÝMÒD", "SPEED TÒGGLE HÒTKEÝ IS ÒN (F8).", "ACCESSIBILITÝMÒD SPEED DISABLED"], lines.Select(Plain));
        Assert.Equal(-8.25f, Bottom(notice), 3);
        // The notice must not overlap the line above it.
        Assert.True(Bottom(lines[1]) > Top(notice));
        Lines("wait 4.5");
        Assert.StartsWith("<color=#FFCC337B>", notice.text);
        // After 4.5 s the tag colour gains an alpha suffix, and the vertex alpha is 0.48.
        Assert.Equal(0.48f, notice.color.a, 2);
        // One more second removes the notice completely.
        Assert.DoesNotContain(notice, Lines("wait 1"));
    }

    [Fact]
    public void NothingShowsWithTheModOff() {
        // The first pause creates the HUD, so the second frame checks that it is hidden again.
        Lines("pause");
        ModSettings.EnabledSetting.Value = false;
        Assert.Empty(Lines("pause"));
    }

    [Fact]
    public void AccentIsCutAtTwelvePercentBelowTheLettersTopAndItsUvByTheSameFraction() {
        TextMeshPro line = Lines("pause")[0];
        TMP_CharacterInfo accent = line.textInfo.characterInfo.First(character => character.character == 'Ò');
        TMP_MeshInfo mesh = line.textInfo.meshInfo[accent.materialReferenceIndex];
        // In TextMeshPro's quad order, vertexIndex+1 and +2 are the top-left and top-right
        // corners. Only the top edge is checked.
        foreach (int corner in new[] { accent.vertexIndex + 1, accent.vertexIndex + 2 }) {
            Assert.Equal(40f * 0.88f, mesh.vertices[corner].y, 3);
            // The UV y is scaled by the same 0.88 as the height, measured against 1.2.
            Assert.Equal(0.88f / 1.2f, mesh.uvs0[corner].y, 3);
        }
    }

    [Fact]
    public void DestroyedHudIsMadeAgainOnTheNextFrame() {
        Lines("pause");
        // FindObjectsOfTypeAll also finds inactive objects. Single fails if there is more than one
        // root.
        UnityEngine.Object.Destroy(Resources.FindObjectsOfTypeAll<GameObject>().Single(root => root.name == "AccessibilityModHud"));
        Assert.Single(Lines("pause"));
    }
}
