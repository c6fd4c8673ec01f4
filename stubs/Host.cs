// Stand-in for the Unity engine: the host's frame loop, the keyboard, the clock and the log.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Plays the engine's part for the example and the tests: holds the scene and runs one frame a
    /// call.
    /// </summary>
    public static class Host
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        internal static List<GameObject> pendingDestroy = new List<GameObject>();
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();
        private static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        /// <summary>
        /// Empties the scene, the keys and the clock.
        /// </summary>
        public static void Clear()
        {
            objects.Clear();
            components.Clear();
            pendingDestroy.Clear();
            held.Clear();
            heldBefore.Clear();
            started.Clear();
            Time.deltaTime = 0;
        }

        /// <summary>
        /// Runs one frame of length dt with the given keys held: Awake, then Start, for what has not
        /// started, Update, the physics step, then the pending destroys.
        /// </summary>
        public static void Frame(float dt, params KeyCode[] keys)
        {
            heldBefore = held;
            held = new HashSet<KeyCode>(keys);
            Time.deltaTime = dt;
            List<Component> scene = new List<Component>(components);
            foreach (Component c in scene)
            {
                MonoBehaviour m = c as MonoBehaviour;
                if (m != null && !started.Contains(m) && m.gameObject.activeInHierarchy) call(m, "Awake");
            }
            foreach (Component c in scene)
            {
                MonoBehaviour m = c as MonoBehaviour;
                if (m != null && !started.Contains(m) && m.gameObject.activeInHierarchy)
                {
                    started.Add(m);
                    call(m, "Start");
                }
            }
            foreach (Component c in scene)
            {
                MonoBehaviour m = c as MonoBehaviour;
                if (m != null && started.Contains(m) && m.gameObject.activeInHierarchy) call(m, "Update");
            }
            foreach (Component c in scene)
            {
                Rigidbody2D rb = c as Rigidbody2D;
                if (rb != null && rb.gameObject.activeInHierarchy) rb.step(dt);
            }
            foreach (GameObject g in pendingDestroy) remove(g);
            pendingDestroy.Clear();
        }

        private static void call(MonoBehaviour m, string method)
        {
            MethodInfo f = m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (f != null) f.Invoke(m, null);
        }

        private static void remove(GameObject g)
        {
            foreach (Transform child in g.transform.children.ToArray()) remove(child.gameObject);
            g.transform.SetParent(null, false);
            objects.Remove(g);
            foreach (Component c in g.components) components.Remove(c);
        }
    }

    public enum KeyCode
    {
        A, D, S, W, R, F, RightShift, LeftArrow, RightArrow, UpArrow, DownArrow
    }

    /// <summary>
    /// Reads the keys the host holds for the frame: Down is held now and not in the frame before,
    /// Up the reverse.
    /// </summary>
    public static class Input
    {
        public static bool GetKey(KeyCode k)
        {
            return Host.held.Contains(k);
        }

        public static bool GetKeyDown(KeyCode k)
        {
            return Host.held.Contains(k) && !Host.heldBefore.Contains(k);
        }

        public static bool GetKeyUp(KeyCode k)
        {
            return !Host.held.Contains(k) && Host.heldBefore.Contains(k);
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }
}
