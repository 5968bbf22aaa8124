// A stand-in for the Unity engine and its Input System, not the engine: only the members that the
// game's scripts call, and those the host (example/, tests/) needs to lay out a scene and run frames.
// It draws and plays nothing: showing a message, music and quitting are console lines instead.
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
        /// <summary>
        /// Only a null reference converts to false here, whereas in Unity a destroyed object also
        /// converts to false.
        /// </summary>
        public static implicit operator bool(Object o) => o != null;
        public override string ToString() => $"{name} ({GetType().FullName})";
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Frames.objects.Add(this);
        }

        /// <summary>
        /// Only sets the flag: unlike Unity, this stub calls no OnEnable or OnDisable and has no
        /// parent hierarchy to inherit inactivity from.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }

        /// <summary>Calls the method of that name, private ones included, on each of its MonoBehaviours.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                var method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // When no behaviour has the method, nothing happens here, whereas Unity's default
                // SendMessage logs an error for a message that has no receiver.
                method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Frames.Advance(routine);
    }

    public class Transform : Component
    {
        public Vector3 position;
        double heading;   // radians, turning right from (0, 0, 1)

        public Vector3 forward => new((float)Math.Sin(heading), 0, (float)Math.Cos(heading));

        /// <summary>Turns about a vertical axis through point: a positive angle turns right.</summary>
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            // The axis argument is ignored and the turn is always about the vertical, unlike
            // Unity's RotateAround, which turns about any given axis.
            double a = angle * Math.PI / 180, x = position.x - point.x, z = position.z - point.z;
            position = new(point.x + (float)(x * Math.Cos(a) + z * Math.Sin(a)), position.y, point.z + (float)(z * Math.Cos(a) - x * Math.Sin(a)));
            heading += a;
        }
    }

    /// <summary>A trigger box of that size, centred on its object's position.</summary>
    public class Collider : Component
    {
        public Vector3 size;

        internal bool Contains(Vector3 p)
        {
            var c = transform.position;
            return Math.Abs(p.x - c.x) <= size.x / 2 && Math.Abs(p.y - c.y) <= size.y / 2 && Math.Abs(p.z - c.z) <= size.z / 2;
        }
    }

    public class CharacterController : Collider
    {
        /// <summary>
        /// Adds the motion directly, with no collision or sliding, unlike Unity's
        /// CharacterController.Move.
        /// </summary>
        public void Move(Vector3 motion) => transform.position = transform.position + motion;
    }

    public class CanvasGroup : Component
    {
        public float alpha { get; set { field = value; Debug.Log($"{this} alpha {value}"); } }
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; Debug.Log($"{this} plays"); }
        public void Stop() { isPlaying = false; Debug.Log($"{this} stops"); }
    }

    public class WaitForSeconds(float seconds)
    {
        internal readonly float seconds = seconds;
    }

    public static class Application
    {
        public static void Quit()
        {
            if (!Frames.HasQuit)
                Debug.Log("Application.Quit");
            Frames.HasQuit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(FormattableString.Invariant($"[{Frames.time:0.00}] {message}"));
    }

    public struct Vector2(float x, float y)
    {
        public float x = x, y = y;
    }

    public struct Vector3(float x, float y, float z)
    {
        public float x = x, y = y, z = z;
        public static Vector3 up => new(0, 1, 0);
        public static Vector3 operator -(Vector3 v) => new(-v.x, -v.y, -v.z);
        public static Vector3 operator *(Vector3 v, float f) => new(v.x * f, v.y * f, v.z * f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public override string ToString() => FormattableString.Invariant($"({x:0.00}, {y:0.00}, {z:0.00})");
    }

    /// <summary>The host's frame loop: a frame is one physics step of 0.02 s.</summary>
    public static class Frames
    {
        const float Step = 0.02f;
        internal static readonly List<GameObject> objects = new();
        static readonly HashSet<GameObject> started = new();
        static readonly HashSet<(Collider, Collider)> inside = new();
        static readonly List<(IEnumerator routine, int wake)> routines = new();
        static int frame;

        public static float time => frame * Step;
        public static bool HasQuit { get; internal set; }

        /// <summary>Empties the world for a new scene.</summary>
        public static void Reset()
        {
            objects.Clear(); started.Clear(); inside.Clear(); routines.Clear();
            (frame, HasQuit) = (0, false);
        }

        /// <summary>Runs that many seconds of frames, or until the game quits; inactive objects get no messages.</summary>
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / Step); !HasQuit; n--)
            {
                Active().Where(started.Add).ToList().ForEach(o => o.SendMessage("Start"));
                if (n <= 0)
                    return;
                Active().ForEach(o => o.SendMessage("FixedUpdate"));
                var colliders = Active().SelectMany(o => o.components.OfType<Collider>()).ToList();
                foreach (var controller in colliders.OfType<CharacterController>())
                    foreach (var box in colliders.Where(c => c != controller))
                    {
                        bool now = box.Contains(controller.transform.position);
                        if (now == inside.Contains((controller, box)))
                            continue;
                        if (now) inside.Add((controller, box)); else inside.Remove((controller, box));
                        box.gameObject.SendMessage(now ? "OnTriggerEnter" : "OnTriggerExit", controller);
                    }
                Active().ForEach(o => o.SendMessage("Update"));
                frame++;
                var due = routines.Where(r => r.wake <= frame).ToList();
                routines.RemoveAll(r => r.wake <= frame);
                due.ForEach(r => Advance(r.routine));
            }
        }

        /// <summary>Runs a coroutine up to its next yield, and wakes it when its WaitForSeconds has run out.</summary>
        internal static void Advance(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((routine, frame + (int)Math.Round(((routine.Current as WaitForSeconds)?.seconds ?? 0) / Step)));
        }

        static List<GameObject> Active() => objects.Where(o => o.activeSelf).ToList();
    }
}

namespace UnityEngine.InputSystem
{
    public class InputValue(object value)
    {
        public T Get<T>() => (T)value;
    }
}
