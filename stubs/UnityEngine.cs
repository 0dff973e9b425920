// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): only the members that src/ and the
// example use, and Engine, the engine's own part of running scripts (Awake, Start, frames, coroutines).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static implicit operator bool(Object o) => o is not null;

        /// <summary>A copy of the original's whole object at that place; the original stays as it was.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Component
        {
            var copy = new GameObject(original.gameObject.name);
            copy.components.Clear();
            foreach (var c in original.gameObject.components)
            {
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy.GetComponent<T>();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();
        public bool activeSelf { get; private set; } = true;

        // Every object here has a RectTransform, as UI objects do in the engine.
        public GameObject(string name)
        {
            this.name = name;
            AddComponent<RectTransform>();
        }

        public Transform transform => GetComponent<Transform>();
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Engine.Send(c, "Awake");
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        // Objects here have no children, so only the object itself is searched.
        public T GetComponentInChildren<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
        public void StopCoroutine(string methodName) => Engine.Stop(this, methodName);
    }

    public class Sprite : Object { }

    public struct Quaternion { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Random
    {
        static readonly System.Random random = new();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitUntil
    {
        public readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
    }

    public class SerializeField : Attribute { }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { }

    /// <summary>The engine's own part: sends messages to scripts and runs frames and coroutines.</summary>
    public static class Engine
    {
        class Routine { public MonoBehaviour owner; public IEnumerator body; public float until; }
        static readonly List<Routine> routines = new();

        /// <summary>Calls the script's method of that name, if it has one; an exception is logged, as the engine does.</summary>
        public static void Send(object script, string message)
        {
            try { script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }

        /// <summary>A new run: no coroutines, time 0 and timeScale 1.</summary>
        public static void Reset()
        {
            routines.Clear();
            Time.time = 0;
            Time.timeScale = 1;
        }

        /// <summary>Moves time on by the frame's scaled seconds and resumes each coroutine whose wait is over.</summary>
        public static void Frame(float seconds)
        {
            Time.time += seconds * Time.timeScale;
            foreach (var r in routines.ToList())
                if (routines.Contains(r) && r.body.Current switch
                {
                    WaitForSeconds => Time.time >= r.until,
                    WaitUntil w => w.predicate(),
                    _ => true,
                })
                    Resume(r);
        }

        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Resume(r);
        }

        // A coroutine's enumerator is named after its method, as <Counter>d__12.
        internal static void Stop(MonoBehaviour owner, string method) =>
            routines.RemoveAll(r => r.owner == owner && r.body.GetType().Name.StartsWith("<" + method + ">"));

        static void Resume(Routine r)
        {
            if (!r.body.MoveNext()) routines.Remove(r);
            else if (r.body.Current is WaitForSeconds w) r.until = Time.time + w.seconds;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text; }
    public class Image : MonoBehaviour { public Sprite sprite; }

    public class Button : MonoBehaviour
    {
        public readonly ButtonClickedEvent onClick = new();

        public class ButtonClickedEvent
        {
            Action listeners;
            public void AddListener(Action listener) => listeners += listener;
            public void Invoke() => listeners?.Invoke();
        }
    }
}
