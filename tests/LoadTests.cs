/*
 * Starts the example host as a separate dotnet process with --no-modmenu. This checks the startup
 * message, the exact default config file and clamping of stored values. Another test checks
 * in-process registration with the mod menu.
 */
using System.Diagnostics;
using Silksong.ModMenu;

public sealed class LoadTests {
    [Fact]
    public void LoadsWithoutModMenuAndWritesTheDefaults() {
        (string output, string config) = RunExample(null);
        Assert.Contains("the in-game Mod Menu is unavailable", output);
        Assert.Contains("example.AccessibilityMod 1.1.3 loaded.", output);
        // The whole file is compared, so section order and blank lines matter.
        Assert.Equal("[General]\nEnabled = True\nPause Label Position = TopRight\n\n[Speed]\nNeutral Pogo Speed = 0.25\nDive-dash Speed = 0.23\n\n[Hotkey]\nSpeed Toggle Hotkey = False\nKey = None\n\n", config);
    }

    [Fact]
    public void TakesStoredValuesAndClampsOneOutOfRange() {
        (_, string config) = RunExample("[Speed]\nNeutral Pogo Speed = 0.5\nDive-dash Speed = 7\n");
        // The stored 0.5 is kept, while 7 is written back as 1.
        Assert.Contains("Neutral Pogo Speed = 0.5\nDive-dash Speed = 1\n", config);
    }

    [Fact]
    public void RegistersWithTheModMenuWhenListed() {
        Game.Reset();
        Assert.True(Registry.Menus.ContainsKey("Accessibility Mod"));
    }

    /// <summary>
    /// Starts the example in a folder of its own, with the given settings file, and no input.
    /// </summary>
    private static (string Output, string Config) RunExample(string? storedConfig) {
        // A fresh temporary folder keeps each run's config file apart from the others.
        string folder = Directory.CreateTempSubdirectory().FullName;
        string config = Path.Combine(folder, "BepInEx", "config", "example.AccessibilityMod.cfg");
        if (storedConfig != null) {
            Directory.CreateDirectory(Path.GetDirectoryName(config)!);
            File.WriteAllText(config, storedConfig);
        }
        using Process process = Process.Start(new ProcessStartInfo("dotnet", [typeof(Host).Assembly.Location, "--no-modmenu"]) { WorkingDirectory = folder, RedirectStandardInput = true, RedirectStandardOutput = true })!;
        // Closing stdin means the example gets no input and must exit on its own.
        process.StandardInput.Close();
        // Reading all output before WaitForExit stops the child from blocking on a full output
        // pipe.
        string output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        // The config is read after exit. This throws if no file was written.
        return (output, File.ReadAllText(config));
    }
}
