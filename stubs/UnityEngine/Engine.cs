// A plain stand-in for the Unity engine: the frame loop, input and quitting, driven by the host.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();
        static GameObject hovered;

        /// <summary>
        /// Host side: the object under the pointer.
        /// </summary>
        public static GameObject pointerOver;

        public static bool quit { get; internal set; }

        /// <summary>
        /// Empties the scene.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            destroying.Clear();
            touching.Clear();
            hovered = pointerOver = null;
            quit = false;
            Input.Reset();
        }

        /// <summary>
        /// Runs one frame: Start, one physics step, triggers, mouse messages, Update; destroys are
        /// done at the end of each phase.
        /// </summary>
        public static void Frame()
        {
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            Flush();
            foreach (MonoBehaviour b in Behaviours())
                if (b.started) Send(b, "FixedUpdate");
            Flush();
            Triggers();
            Flush();
            if (pointerOver != hovered)
            {
                hovered = pointerOver;
                if (hovered != null) SendAll(hovered, "OnMouseEnter");
            }
            if (hovered != null) SendAll(hovered, "OnMouseOver");
            Flush();
            foreach (MonoBehaviour b in Behaviours())
                if (b.started) Send(b, "Update");
            Flush();
            Input.EndFrame();
        }

        static List<MonoBehaviour> Behaviours()
        {
            var found = new List<MonoBehaviour>();
            foreach (GameObject o in objects)
                if (o.activeInHierarchy)
                    foreach (Component c in o.components)
                        if (c is MonoBehaviour b) found.Add(b);
            return found;
        }

        /// <summary>
        /// Message methods are found by name, private or not, once per type. An exception is logged
        /// and the frame goes on, as in Unity.
        /// </summary>
        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            if (!messages.TryGetValue((b.GetType(), message), out MethodInfo method))
                messages[(b.GetType(), message)] = method =
                    b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        static void SendAll(GameObject o, string message, params object[] args)
        {
            foreach (Component c in o.components.ToArray())
                if (c is MonoBehaviour b) Send(b, message, args);
        }

        /// <summary>
        /// OnTriggerEnter goes to both objects when a trigger and a plain collider begin to overlap.
        /// </summary>
        static void Triggers()
        {
            var colliders = new List<SphereCollider>();
            foreach (GameObject o in objects)
            {
                SphereCollider c = o.GetComponent<SphereCollider>();
                if (c != null && o.activeInHierarchy) colliders.Add(c);
            }
            var now = new HashSet<(SphereCollider, SphereCollider)>();
            foreach (SphereCollider a in colliders)
                if (a.isTrigger)
                    foreach (SphereCollider b in colliders)
                        if (!b.isTrigger && (a.transform.position - b.transform.position).magnitude < a.radius + b.radius)
                        {
                            now.Add((a, b));
                            if (touching.Contains((a, b))) continue;
                            SendAll(a.gameObject, "OnTriggerEnter", b);
                            SendAll(b.gameObject, "OnTriggerEnter", a);
                        }
            touching = now;
        }

        /// <summary>
        /// A destroyed object takes its children with it; destroys queued from OnDestroy are done
        /// too.
        /// </summary>
        static void Flush()
        {
            while (destroying.Count > 0)
            {
                var dying = new List<GameObject>();
                foreach (GameObject o in destroying)
                    Collect(o, dying);
                destroying.Clear();
                foreach (GameObject o in dying)
                    SendAll(o, "OnDestroy");
                foreach (GameObject o in dying)
                    o.transform.SetParent(null, false);
                objects.RemoveAll(o => o.destroyed);
            }
        }

        static void Collect(GameObject o, List<GameObject> dying)
        {
            if (o.destroyed) return;
            o.destroyed = true;
            dying.Add(o);
            foreach (Transform child in o.transform.children)
                Collect(child.gameObject, dying);
        }
    }

    /// <summary>
    /// Fed by the host; a button counts as down only in the frame in which it went down.
    /// </summary>
    public static class Input
    {
        static readonly HashSet<string> keys = new HashSet<string>();
        static readonly bool[] held = new bool[3];
        static readonly bool[] pressed = new bool[3];

        public static bool GetKey(string name)
        {
            return keys.Contains(name);
        }

        public static bool GetMouseButton(int button)
        {
            return held[button];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return pressed[button];
        }

        public static void SetKey(string name, bool down)
        {
            if (down) keys.Add(name);
            else keys.Remove(name);
        }

        public static void SetMouseButton(int button, bool down)
        {
            pressed[button] = down && !held[button];
            held[button] = down;
        }

        internal static void EndFrame()
        {
            Array.Clear(pressed);
        }

        internal static void Reset()
        {
            keys.Clear();
            Array.Clear(held);
            Array.Clear(pressed);
        }
    }

    public static class Application
    {
        /// <summary>
        /// The host ends after the frame, as Engine.quit tells it.
        /// </summary>
        public static void Quit()
        {
            Engine.quit = true;
        }
    }
}
