// Stand-in for the Unity engine: plain objects, components and values with the members that the
// plug-in and the example call. Nothing is drawn and no physics runs; the host drives each frame.
using System.Reflection;

namespace UnityEngine {
    public class Object {
        internal static readonly List<Object> Live = new();
        private bool destroyed;
        public string name = "";
        public Object() { Live.Add(this); }
        /// <summary>
        /// Destroys at once, with a GameObject's components and children; what is destroyed then
        /// compares equal to null, as Unity's objects do.
        /// </summary>
        public static void Destroy(Object obj) {
            Live.Remove(obj); obj.destroyed = true;
            if (obj is GameObject gameObject) {
                foreach (Component component in Live.OfType<Component>().Where(component => ReferenceEquals(component.gameObject, gameObject)).ToList()) { Destroy(component); }
                foreach (Transform child in Live.OfType<Transform>().Where(child => ReferenceEquals(child.parent, gameObject.transform)).ToList()) { Destroy(child.gameObject); }
            }
        }
        public static bool operator ==(Object? left, Object? right) { bool leftGone = left is null || left.destroyed; bool rightGone = right is null || right.destroyed; return leftGone || rightGone ? leftGone == rightGone : ReferenceEquals(left, right); }
        public static bool operator !=(Object? left, Object? right) => !(left == right);
        public override bool Equals(object? other) => other is Object obj && this == obj;
        public override int GetHashCode() => base.GetHashCode();
    }
    public sealed class GameObject : Object {
        private readonly List<Component> components = new();
        public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); }
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public void SetActive(bool value) { activeSelf = value; }
        /// <summary>
        /// Runs the component's Awake, as Unity does when a component is added.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() { T component = new() { gameObject = this }; components.Add(component); Call(component, "Awake"); return component; }
        public T? GetComponentInParent<T>() {
            for (Transform? level = transform; level != null; level = level.parent) {
                foreach (Component component in level.gameObject.components) { if (component is T found) { return found; } }
            }
            return default;
        }
        /// <summary>
        /// Runs the named method on each component that has one, as the host's frame loop does.
        /// </summary>
        public void SendMessage(string methodName) { foreach (Component component in components.ToList()) { Call(component, methodName); } }
        private static void Call(Component component, string methodName) { component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null); }
    }
    public class Component : Object {
        public GameObject gameObject { get; internal set; } = null!;
        public Transform transform => gameObject.transform;
    }
    public class MonoBehaviour : Component { }
    public sealed class Transform : Component {
        public Transform? parent;
        public Vector3 position;
        public Vector3 localScale = new(1f, 1f, 1f);
    }
    public sealed class Camera : Component {
        public float orthographicSize = 5f;
    }
    public sealed class Rigidbody2D : Component {
        public Vector2 linearVelocity;
    }
    public struct Vector2(float x, float y) {
        public float x = x, y = y;
    }
    public struct Vector3(float x, float y, float z) {
        public float x = x, y = y, z = z;
    }
    public struct Color(float r, float g, float b, float a) {
        public float r = r, g = g, b = b, a = a;
    }
    public struct Bounds {
        public Vector3 min, max;
        public Vector3 size => new(max.x - min.x, max.y - min.y, max.z - min.z);
    }
    public static class Mathf {
        public static float Abs(float value) => Math.Abs(value);
        public static float Sign(float value) => value >= 0f ? 1f : -1f;
        public static float Max(float a, float b) => Math.Max(a, b);
        public static float Min(float a, float b) => Math.Min(a, b);
        public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
        public static int RoundToInt(float value) => (int)Math.Round(value);
    }
    public static class Time {
        /// <summary>
        /// Set by the host each frame.
        /// </summary>
        public static float unscaledTime;
    }
    public static class Input {
        /// <summary>
        /// The keys that the host marks down in this frame.
        /// </summary>
        public static readonly HashSet<KeyCode> KeysDown = new();
        public static bool GetKeyDown(KeyCode key) => KeysDown.Contains(key);
    }
    public enum KeyCode { None, F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12 }
    public static class Resources {
        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Object.Live.OfType<T>().ToArray();
    }
}
