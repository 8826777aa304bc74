// Stand-in for the Unity engine: the loop that runs the scene's frames, 50 a second.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Runs frames of the scene's objects for a given time, as the engine's loop does.</summary>
    public static class Frames
    {
        /// <summary>Every object in the scene, active or not.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static int frame;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>Empties the scene for a new one, with the clock, input and sounds.</summary>
        public static void Clear()
        {
            objects.Clear();
            touching.Clear();
            frame = 0;
            Time.time = 0;
            Input.axes.Clear();
            Input.buttonsDown.Clear();
            AudioSource.played.Clear();
        }

        public static void Run(float seconds)
        {
            for (int n = (int)MathF.Round(seconds / Time.deltaTime); n > 0; n--) Frame();
        }

        static void Frame()
        {
            Time.time = ++frame * Time.deltaTime;
            foreach (var b in Active<MonoBehaviour>()) if (!b.awoken && b.gameObject.activeSelf) Safe(b.Wake);
            foreach (var b in Active<MonoBehaviour>())
                if (b.awoken && b.enabled && !b.started) { b.started = true; Safe(() => Send(b, "Start")); }
            Broadcast("FixedUpdate");
            foreach (var body in Active<Rigidbody2D>())
                if (body.simulated) body.transform.position += body.velocity * Time.deltaTime;
            Triggers();
            Broadcast("Update");
            foreach (var b in Active<MonoBehaviour>()) Safe(b.Resume);
            foreach (var a in Active<Animator>())
                foreach (var e in a.queued.Where(e => e.frame < frame).ToList())
                {
                    a.queued.Remove(e);
                    SendMessage(a.gameObject, e.message);
                }
            Input.EndFrame();
        }

        static List<T> Active<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToList();

        static void Broadcast(string message)
        {
            foreach (var b in Active<MonoBehaviour>()) if (b.enabled && b.gameObject.activeSelf) Safe(() => Send(b, message));
        }

        /// <summary>OnTriggerEnter2D to both of a pair of enabled colliders that begin to overlap, OnTriggerStay2D after.</summary>
        static void Triggers()
        {
            var colliders = Active<Collider2D>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if ((colliders[i].transform.position - colliders[j].transform.position).magnitude < colliders[i].radius + colliders[j].radius)
                        now.Add((colliders[i], colliders[j]));
            foreach (var (a, b) in now)
            {
                string message = touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                SendMessage(a.gameObject, message, b);
                SendMessage(b.gameObject, message, a);
            }
            touching = now;
        }

        /// <summary>Calls the message on each script of an active object.</summary>
        static void SendMessage(GameObject go, string message, params object[] args)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                if (go.activeSelf) Safe(() => Send(b, message, args));
        }

        /// <summary>Calls a script's method by name, private ones too, where it has one.</summary>
        internal static object Send(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);

        /// <summary>An exception that a script throws is printed and the frame goes on, as Unity logs it.</summary>
        static void Safe(Action action)
        {
            try { action(); }
            catch (Exception e) { Console.Error.WriteLine(e); }
        }
    }
}
