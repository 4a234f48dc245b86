// Stand-in for the Unity engine, not the engine: the one scene, the input of the frame, and the step
// that plays one frame as Unity's loop does, for a host to drive.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(MonoBehaviour behaviour, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static double time;
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        /// <summary>Empties the scene, as loading a new one does.</summary>
        public static void Clear()
        {
            scene.Clear();
            invokes.Clear();
            touching.Clear();
            SceneManagement.SceneManager.requested = null;
        }

        internal static List<GameObject> Live() => scene.Where(o => o.activeSelf).ToList();

        internal static IEnumerable<BoxCollider2D> Colliders() =>
            Live().Select(o => o.GetComponent<BoxCollider2D>()).Where(box => box != null && box.enabled);

        /// <summary>Start before a behaviour's first Update, Update on every active object, the Invokes due,
        /// each body moved by its velocity, then OnCollisionEnter2D to both boxes that begin to overlap.</summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            foreach (var o in Live())
                foreach (var behaviour in o.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!o.activeSelf || o.destroyed) break;
                    if (!behaviour.started)
                    {
                        behaviour.started = true;
                        Send(behaviour, "Start");
                    }
                    Send(behaviour, "Update");
                }
            foreach (var invoke in invokes.Where(i => i.due <= time).ToList())
            {
                invokes.Remove(invoke);
                if (scene.Contains(invoke.behaviour.gameObject)) Send(invoke.behaviour, invoke.method);
            }
            foreach (var o in Live())
            {
                var body = o.GetComponent<Rigidbody2D>();
                if (body != null) o.transform.position += body.velocity * deltaTime;
            }
            var boxes = Colliders().ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            foreach (var a in boxes)
                foreach (var b in boxes)
                    if (a != b && Physics2D.Overlap(a, b) && now.Add((a, b)) && !touching.Contains((a, b)))
                        foreach (var behaviour in a.gameObject.components.OfType<MonoBehaviour>().ToList())
                            Send(behaviour, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
            touching = now;
            Input.keysDown.Clear();
        }

        /// <summary>Runs a script's message; what it throws is printed and the frame goes on.</summary>
        static void Send(MonoBehaviour behaviour, string method, params object[] args)
        {
            try
            {
                behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine($"{behaviour.GetType().Name}.{method}: {e.InnerException.GetType().Name}: {e.InnerException.Message}");
            }
        }
    }

    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public enum KeyCode { Return, Space, Mouse0, Mouse1, Joystick1Button0, Joystick1Button1, Joystick1Button3 }

    public static class Time
    {
        public static float deltaTime;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene last asked for, for the host to show.</summary>
        public static string requested;

        public static void LoadScene(string sceneName) => requested = sceneName;
    }
}
