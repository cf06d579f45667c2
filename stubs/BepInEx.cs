// Stand-in for BepInEx, the plug-in loader: the plug-in base class with its settings file and log,
// the attributes it reads, and the chainloader's list of installed plug-ins that the host fills.
using System.Globalization;
using System.Reflection;
using System.Text;
using BepInEx.Configuration;
using BepInEx.Logging;

namespace BepInEx {
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BepInPlugin : Attribute {
        public BepInPlugin(string guid, string name, string version) { GUID = guid; Name = name; }
        public string GUID { get; }
        public string Name { get; }
    }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class BepInDependency : Attribute {
        public enum DependencyFlags { SoftDependency = 2 }
        public BepInDependency(string dependencyGuid, DependencyFlags flags) { }
    }
    /// <summary>
    /// Takes its settings file, BepInEx/config/GUID.cfg under the working folder, and its log source
    /// from the class's BepInPlugin attribute.
    /// </summary>
    public abstract class BaseUnityPlugin : UnityEngine.MonoBehaviour {
        protected BaseUnityPlugin() {
            BepInPlugin info = GetType().GetCustomAttribute<BepInPlugin>()!;
            Config = new(Path.Combine("BepInEx", "config", info.GUID + ".cfg"));
            Logger = new(info.Name);
        }
        protected ConfigFile Config { get; }
        protected ManualLogSource Logger { get; }
    }
}
namespace BepInEx.Bootstrap {
    public static class Chainloader {
        /// <summary>
        /// The installed plug-ins by GUID, listed by the host.
        /// </summary>
        public static readonly Dictionary<string, object> PluginInfos = new();
    }
}
namespace BepInEx.Logging {
    public sealed class ManualLogSource(string sourceName) {
        public void LogInfo(object data) { Console.WriteLine($"[Info   :{sourceName}] {data}"); }
        public void LogWarning(object data) { Console.WriteLine($"[Warning:{sourceName}] {data}"); }
    }
}
namespace BepInEx.Configuration {
    /// <summary>
    /// A settings file of [Section] headers and "Key = Value" lines. The stored values are read when
    /// it is made; each Bind and each change of a value writes the bound entries back.
    /// </summary>
    public sealed class ConfigFile {
        private readonly string path;
        private readonly Dictionary<(string, string), string> stored = new();
        private readonly List<(string Section, string Key, Func<object?> Value)> entries = new();
        public ConfigFile(string path) {
            this.path = path;
            string section = "";
            foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : []) {
                string trimmed = line.Trim();
                if (trimmed.StartsWith('[') && trimmed.EndsWith(']')) { section = trimmed[1..^1]; }
                else if (!trimmed.StartsWith('#') && trimmed.Split('=', 2, StringSplitOptions.TrimEntries) is [string key, string value]) { stored[(section, key)] = value; }
            }
        }
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description) => Bind(section, key, defaultValue, new ConfigDescription(description));
        /// <summary>
        /// Takes the stored value of that section and key (an enum by name, others in the invariant
        /// culture), else the default.
        /// </summary>
        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription description) {
            T value = stored.TryGetValue((section, key), out string? text) ? (T)(typeof(T).IsEnum ? Enum.Parse(typeof(T), text) : Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture)) : defaultValue;
            ConfigEntry<T> entry = new(this, description.AcceptableValues, value);
            entries.Add((section, key, () => entry.Value));
            Save();
            return entry;
        }
        internal void Save() {
            StringBuilder text = new();
            foreach (IGrouping<string, (string Section, string Key, Func<object?> Value)> section in entries.GroupBy(entry => entry.Section)) {
                text.Append('[').Append(section.Key).AppendLine("]");
                foreach ((string _, string key, Func<object?> value) in section) { text.Append(key).Append(" = ").AppendLine(Convert.ToString(value(), CultureInfo.InvariantCulture)); }
                text.AppendLine();
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path))!);
            File.WriteAllText(path, text.ToString());
        }
    }
    public sealed class ConfigEntry<T> {
        private readonly ConfigFile file;
        private readonly AcceptableValueBase? acceptableValues;
        private T value;
        internal ConfigEntry(ConfigFile file, AcceptableValueBase? acceptableValues, T value) { this.file = file; this.acceptableValues = acceptableValues; this.value = Clamp(value); }
        public T Value { get => value; set { this.value = Clamp(value); file.Save(); } }
        private T Clamp(T value) => acceptableValues == null ? value : (T)acceptableValues.Clamp(value!);
    }
    public sealed class ConfigDescription {
        public ConfigDescription(string description, AcceptableValueBase? acceptableValues = null) { AcceptableValues = acceptableValues; }
        public AcceptableValueBase? AcceptableValues { get; }
    }
    public abstract class AcceptableValueBase {
        public abstract object Clamp(object value);
    }
    public sealed class AcceptableValueRange<T>(T minValue, T maxValue) : AcceptableValueBase where T : IComparable {
        public override object Clamp(object value) => minValue.CompareTo(value) > 0 ? minValue : maxValue.CompareTo(value) < 0 ? maxValue : value;
    }
}
