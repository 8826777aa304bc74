// Stand-in for the Unity engine: the built-in components, input, UI text and scenes.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A body that the frames move by its velocity while simulated.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool simulated = true;
        public bool isKinematic;
    }

    /// <summary>A trigger area: a circle of this radius, the stand-in's one shape.</summary>
    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
    }

    public class CapsuleCollider2D : Collider2D { }

    public class SpriteRenderer : Behaviour
    {
        public Color color = new Color(1, 1, 1);
    }

    public class AudioClip : Object { }

    /// <summary>Plays clips: each one played is recorded by name in played.</summary>
    public class AudioSource : Behaviour
    {
        public static readonly List<string> played = new List<string>();
        public AudioClip clip;

        public void Play()
        {
            if (clip != null) played.Add(clip.name);
        }

        public void PlayOneShot(AudioClip clip) => played.Add(clip.name);
    }

    /// <summary>Keeps its parameters; a trigger named in events sends that message to its object on the next frame.</summary>
    public class Animator : Behaviour
    {
        public Dictionary<string, string> events = new Dictionary<string, string>();
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        internal readonly List<(string message, int frame)> queued = new List<(string, int)>();

        public void SetFloat(string name, float value) => values[name] = value;
        public void SetBool(string name, bool value) => values[name] = value;

        public void SetTrigger(string name)
        {
            values[name] = true;
            if (events.TryGetValue(name, out var message)) queued.Add((message, Frames.frame));
        }

        public float GetFloat(string name) => values.TryGetValue(name, out var v) ? (float)v : 0;
        public bool GetBool(string name) => values.TryGetValue(name, out var v) && (bool)v;
    }

    /// <summary>An orthographic camera of orthographicSize over pixelWidth x pixelHeight.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth = 800, pixelHeight = 600;

        /// <summary>The camera tagged "MainCamera".</summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = 2 * orthographicSize / pixelHeight;
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - pixelWidth / 2f) * unit, c.y + (position.y - pixelHeight / 2f) * unit, c.z + position.z);
        }
    }

    /// <summary>Input set by the host: axes are held; buttons pressed and the wheel last one frame.</summary>
    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<string> buttonsDown = new HashSet<string>();
        public static Vector3 mousePosition;

        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
        public static float GetAxis(string axisName) => GetAxisRaw(axisName);
        public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);

        internal static void EndFrame()
        {
            buttonsDown.Clear();
            axes.Remove("Mouse ScrollWheel");
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    /// <summary>The active scene's name is set by the host.</summary>
    public static class SceneManager
    {
        public static string activeSceneName = "Game";

        public static Scene GetActiveScene() => new Scene { name = activeSceneName };
    }
}
