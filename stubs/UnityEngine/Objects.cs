// Stand-in for the Unity engine: objects, components, behaviours and coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Base of everything in the scene.</summary>
    public class Object
    {
        public string name;

        /// <summary>Takes a GameObject out of the scene.</summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) Frames.objects.Remove(go);
        }

        /// <summary>Does nothing: no scene is ever unloaded here.</summary>
        public static void DontDestroyOnLoad(Object target) { }

        /// <summary>Copies a GameObject with each component's public fields.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var from = original as GameObject;
            var copy = new GameObject(from.name + "(Clone)") { tag = from.tag, activeSelf = from.activeSelf };
            copy.components.Clear();
            foreach (var c in from.components)
            {
                var part = (Component)System.Activator.CreateInstance(c.GetType());
                foreach (var field in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) field.SetValue(part, field.GetValue(c));
                part.gameObject = copy;
                copy.components.Add(part);
            }
            return copy as T;
        }
    }

    /// <summary>An object of the scene: a name, a tag and its components.</summary>
    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        internal readonly List<Component> components = new List<Component>();

        /// <summary>Joins the scene with a Transform; it wakes on the next frame.</summary>
        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Frames.objects.Add(this);
        }

        public Transform transform => GetComponent<Transform>();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Showing wakes the behaviours at once; hiding stops their coroutines.</summary>
        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            activeSelf = value;
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
                if (value) b.Wake(); else b.StopAllCoroutines();
        }

        /// <summary>The first active object with this tag.</summary>
        public static GameObject FindGameObjectWithTag(string tag) => Frames.objects.Find(o => o.activeSelf && o.tag == tag);
    }

    /// <summary>A part of a GameObject.</summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    /// <summary>Where an object stands and how it is turned.</summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;

        public Vector3 right => rotation * new Vector3(1, 0, 0);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>A script: the frames call its messages by name.</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        readonly List<Routine> routines = new List<Routine>();
        int stops;

        class Routine
        {
            public IEnumerator steps;
            public float at;
        }

        /// <summary>Awake the first time, then OnEnable when enabled.</summary>
        internal void Wake()
        {
            if (!awoken) { awoken = true; Frames.Send(this, "Awake"); }
            if (enabled) Frames.Send(this, "OnEnable");
        }

        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Frames.Send(this, methodName));

        /// <summary>Runs the routine to its first yield at once.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Routine { steps = routine };
            routines.Add(r);
            Step(r);
        }

        public void StopAllCoroutines()
        {
            routines.Clear();
            stops++;
        }

        /// <summary>Goes on with each coroutine whose wait is over.</summary>
        internal void Resume()
        {
            int before = stops;
            foreach (var r in routines.ToArray())
                if (before == stops && r.at <= Time.time + 1e-4f) Step(r);
        }

        void Step(Routine r)
        {
            if (!r.steps.MoveNext()) routines.Remove(r);
            else r.at = Time.time + (r.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime => 0.02f;
    }
}
