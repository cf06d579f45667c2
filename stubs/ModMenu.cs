// Stand-in for Silksong.ModMenu, the in-game Mod Menu: it keeps the registered menus, and its
// screens and widgets keep their values and raise their events. Nothing is drawn; the host stands
// in for the player, reading each widget's shown value and setting it.
using Silksong.ModMenu.Elements;
using Silksong.ModMenu.Models;
using UnityEngine;

namespace Silksong.ModMenu {
    public static class Registry {
        public static readonly Dictionary<string, Func<SelectableElement>> Menus = new();
        public static void AddModMenu(string title, Func<SelectableElement> createButton) { Menus[title] = createButton; }
    }
}
namespace Silksong.ModMenu.Elements {
    public abstract class SelectableElement(string label) {
        public string Label { get; } = label;
        /// <summary>
        /// What the player reads beside the label; setting it is the player's choice.
        /// </summary>
        public virtual string Shown { get => ""; set => throw new InvalidOperationException($"{Label} takes no value."); }
    }
    public sealed class TextButton(string label) : SelectableElement(label) {
        public event Action? OnSubmit;
        public void Submit() { OnSubmit?.Invoke(); }
    }
    /// <summary>
    /// A change of Value raises OnValueChanged, as a player's would.
    /// </summary>
    public abstract class ValueElement<T>(string label) : SelectableElement(label) {
        private T value = default!;
        public event Action<T>? OnValueChanged;
        public T Value { get => value; set { if (!EqualityComparer<T>.Default.Equals(this.value, value)) { this.value = value; OnValueChanged?.Invoke(value); } } }
    }
    public sealed class ChoiceElement<T> : ValueElement<T> {
        private readonly ChoiceModel<T> model;
        public ChoiceElement(string label, ChoiceModel<T> model, string description) : base(label) { this.model = model; }
        public override string Shown { get => model.Choices.First(choice => EqualityComparer<T>.Default.Equals(choice.Value, Value)).Name; set => Value = model.Choices.First(choice => choice.Name == value).Value; }
    }
    public sealed class KeyBindElement(string label) : ValueElement<KeyCode>(label) {
        public override string Shown { get => Value.ToString(); set => Value = Enum.Parse<KeyCode>(value); }
    }
    public sealed class SliderElement<T>(string label, ListSliderModel<T> model) : SelectableElement(label) {
        public event Action<T>? OnValueChanged;
        public override string Shown { get => model.DisplayFn(model.Index, model.Values[model.Index]); set { model.Index = Enumerable.Range(0, model.Values.Count).First(index => model.DisplayFn(index, model.Values[index]) == value); OnValueChanged?.Invoke(model.Values[model.Index]); } }
    }
}
namespace Silksong.ModMenu.Models {
    public sealed class ChoiceModel<T>(List<(T Value, string Name)> choices) {
        public List<(T Value, string Name)> Choices { get; } = choices;
    }
    public static class ChoiceModels {
        public static ChoiceModel<bool> ForBool(string falseName, string trueName) => new([(false, falseName), (true, trueName)]);
        public static ChoiceModel<T> ForNamedValues<T>(List<(T Value, string Name)> choices) => new(choices);
    }
    /// <summary>
    /// A slider over a list of values; Index is the one shown, named by DisplayFn.
    /// </summary>
    public sealed class ListSliderModel<T>(List<T> values) {
        public List<T> Values { get; } = values;
        public int Index { get; set; }
        public Func<int, T, string> DisplayFn { get; set; } = (index, value) => $"{value}";
    }
}
namespace Silksong.ModMenu.Screens {
    public abstract class AbstractMenuScreen(string title) {
        public string Title { get; } = title;
    }
    public sealed class SimpleMenuScreen(string title) : AbstractMenuScreen(title) {
        public List<SelectableElement> Elements { get; } = new();
        public void Add(SelectableElement element) { Elements.Add(element); }
    }
    public static class MenuScreenNavigation {
        public static AbstractMenuScreen? Shown { get; private set; }
        public static void Show(AbstractMenuScreen screen) { Shown = screen; }
    }
}
