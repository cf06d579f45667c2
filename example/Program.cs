// The host's part: stands in for BepInEx's chainloader, which loads the plug-in, and for the game's
// frame loop. Each line of standard input is one frame.
using AccessibilityMod;
using BepInEx.Bootstrap;
using Silksong.ModMenu;
using Silksong.ModMenu.Elements;
using Silksong.ModMenu.Screens;
using TMProOld;
using UnityEngine;
using static System.FormattableString;

Host.Load(!args.Contains("--no-modmenu"));
while (Console.ReadLine() is string line) { Host.Frame(line); }

internal static class Host {
    internal static HeroController Hero = null!;
    private static GameObject plugin = null!;
    private static TextButton? menuButton;
    /// <summary>
    /// Makes the stand-in game, lists the Mod Menu as installed unless told not to, and loads the
    /// plug-in as BepInEx does, so that its Awake runs.
    /// </summary>
    internal static void Load(bool withModMenu) {
        GameCameras.instance = new GameObject("GameCameras").AddComponent<GameCameras>();
        GameCameras.instance.hudCamera = new GameObject("HudCamera").AddComponent<Camera>();
        GameCameras.instance.hudCamera.orthographicSize = 8f;
        new TMP_FontAsset().name = "trajan_bold_tmpro";
        GameManager.instance = new GameObject("GameManager").AddComponent<GameManager>();
        PlayerData.instance = new() { hasDash = true };
        GlobalSettings.Gameplay.HunterCrest = new() { IsEquipped = true };
        Hero = new GameObject("Hero").AddComponent<HeroController>();
        Hero.rb2d = Hero.gameObject.AddComponent<Rigidbody2D>();
        Hero.RUN_SPEED = 8f;
        Hero.DASH_SPEED = 30f;
        if (withModMenu) { Chainloader.PluginInfos["org.silksong-modding.modmenu"] = "Silksong.ModMenu"; }
        plugin = new GameObject("AccessibilityMod");
        plugin.AddComponent<AccessibilityPlugin>();
    }
    /// <summary>
    /// One frame, a sixtieth of a second on. A line starting with "menu" uses the Mod Menu; any
    /// other line may hold: pause, resume, wait N (seconds more before this frame), sprint (one
    /// physics step of the hero sprinting right on the ground) and key names such as F8 (down in
    /// this frame).
    /// </summary>
    internal static void Frame(string line) {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Input.KeysDown.Clear();
        Time.unscaledTime += 1f / 60f;
        if (words.FirstOrDefault() == "menu") { Menu(line.Trim()[4..].Trim()); }
        else {
            for (int index = 0; index < words.Length; index++) {
                if (words[index] == "wait") { Time.unscaledTime += float.Parse(words[++index], System.Globalization.CultureInfo.InvariantCulture); }
                else if (words[index] is "pause" or "resume") { GameManager.instance.isPaused = words[index] == "pause"; }
                else if (words[index] == "sprint") { Sprint(); }
                else if (Enum.IsDefined(typeof(KeyCode), words[index])) { Input.KeysDown.Add(Enum.Parse<KeyCode>(words[index])); }
            }
        }
        plugin.SendMessage("Update");
        foreach (TextMeshPro text in HudLines()) { Console.WriteLine(Invariant($"hud ({text.transform.position.x:0.00}, {text.transform.position.y:0.00}): {text.text}")); }
    }
    internal static IEnumerable<TextMeshPro> HudLines() => Resources.FindObjectsOfTypeAll<TextMeshPro>().Where(text => text.gameObject.activeSelf);
    private static void Sprint() {
        Hero.cState.isSprinting = Hero.cState.onGround = Hero.cState.facingRight = true;
        if (Hero.rb2d!.linearVelocity.x == 0f) { Hero.rb2d.linearVelocity = new(Hero.RUN_SPEED, 0f); }
        Hero.gameObject.SendMessage("FixedUpdate");
        Console.WriteLine(Invariant($"hero x velocity: {Hero.rb2d.linearVelocity.x:0.00}"));
    }
    /// <summary>
    /// Opens the registered menu as a player would, by pressing its button; then "LABEL = VALUE"
    /// sets that widget by its shown value and "LABEL" presses that button. Prints the screen.
    /// </summary>
    private static void Menu(string command) {
        if (Registry.Menus.Count == 0) { Console.WriteLine("No Mod Menu is installed."); return; }
        menuButton ??= (TextButton)Registry.Menus.Values.First()();
        menuButton.Submit();
        SimpleMenuScreen screen = (SimpleMenuScreen)MenuScreenNavigation.Shown!;
        string[] parts = command.Split('=', 2, StringSplitOptions.TrimEntries);
        if (parts[0].Length > 0) {
            SelectableElement element = screen.Elements.First(element => element.Label == parts[0]);
            if (element is TextButton button) { button.Submit(); } else { element.Shown = parts[1]; }
        }
        Console.WriteLine(screen.Title);
        foreach (SelectableElement element in screen.Elements) { Console.WriteLine($"  {element.Label}: {element.Shown}"); }
    }
}
