// A stand-in for the Unity engine, not the engine itself: only the members that the scripts,
// FlashingController and the start call, with the engine's frame loop (PlayerLoop) that runs them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public class Transform
    {
        public Vector3 position;
    }

    public class GameObject
    {
        public string name;
        public Transform transform = new Transform();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name) { this.name = name; }

        public void SetActive(bool value) { activeSelf = value; }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            PlayerLoop.components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        // Calls the named method, private ones too, on each component of this object.
        public void SendMessage(string methodName, object value)
        {
            foreach (var component in PlayerLoop.components.Where(c => c.gameObject == this).ToArray())
                PlayerLoop.Send(component, methodName, value);
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component { }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    // Orthographic, one world unit to one screen pixel.
    public class Camera
    {
        public static Camera main = new Camera();
        public Vector3 WorldToScreenPoint(Vector3 position) => position;
    }

    public class AnimationClip
    {
        public float length;
    }

    public class AnimationState
    {
        public AnimationClip clip;
        public float time;
        public float speed = 1;
        internal bool playing;
        public float normalizedTime => time / clip.length;
    }

    public class Animation : Component
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name] => states[name];
        public bool isPlaying => states.Values.Any(s => s.playing);

        public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { clip = clip }; }
        public int GetClipCount() => states.Count;
        public bool IsPlaying(string name) => states[name].playing;

        // Plays from the clip's current time; the others stop and rewind.
        public void Play(string animation)
        {
            var played = states[animation];
            foreach (var state in states.Values.Where(s => s.playing && s != played))
            {
                state.playing = false;
                state.time = 0;
            }
            played.playing = true;
        }

        // Plays once: past its end (or its start, backwards) a clip stops and rewinds.
        internal void Advance(float deltaTime)
        {
            foreach (var state in states.Values.Where(s => s.playing))
            {
                state.time += state.speed * deltaTime;
                if (state.time > state.clip.length || state.time < 0)
                {
                    state.playing = false;
                    state.time = 0;
                }
            }
        }
    }

    public static class Input
    {
        internal static bool tapped;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) => button == 0 && tapped;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Mathf
    {
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
    }

    // The engine's frame loop: Start once on each component, then each frame the input, every
    // component's Update and the animations. What a script throws is printed, and the run goes on.
    public static class PlayerLoop
    {
        internal static readonly List<Component> components = new List<Component>();
        static readonly HashSet<Component> started = new HashSet<Component>();

        public static void Clear()
        {
            components.Clear();
            started.Clear();
        }

        public static void Frame(float deltaTime, Vector3? tap = null)
        {
            Time.deltaTime = deltaTime;
            Input.tapped = tap.HasValue;
            if (tap.HasValue) Input.mousePosition = tap.Value;
            foreach (var component in components.ToArray())
                if (started.Add(component)) Send(component, "Start");
            foreach (var component in components.ToArray())
                Send(component, "Update");
            foreach (var animation in components.OfType<Animation>())
                animation.Advance(deltaTime);
        }

        internal static void Send(Component component, string methodName, params object[] args)
        {
            var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { method?.Invoke(component, args); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
        }
    }
}

// A namespace exists for another assembly only through a type in it; the scripts only name these two.
namespace UnityEngine.UI { class Placeholder { } }

namespace Vuforia { class Placeholder { } }
