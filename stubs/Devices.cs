// Stand-ins for Unity's renderer, sound, animation, input, screen, GUI and log, which only keep state for the
// host to read, for the NavMesh agent, which walks straight to its destination, and for the ad plugin
// (AndroidJavaObject), which shows no ad.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object { public Material(string name) { this.name = name; } }
    public class Sprite : Object { public Sprite(string name) { this.name = name; } }
    public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }

    public class Renderer : Component
    {
        public Material material;
        internal bool visible;
    }

    public class SkinnedMeshRenderer : Renderer { }
    public class MeshRenderer : Renderer { }

    public class Animation : Behaviour
    {
        string playing;
        public void Play(string clip) => playing = clip;
        public bool IsPlaying(string clip) => playing == clip;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    /// <summary>Editor drawing: does nothing.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum KeyCode { A = 97, D = 100, S = 115, W = 119 }

    /// <summary>Plain state that the host sets for each frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static readonly bool[] down = new bool[3], up = new bool[3];
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static bool GetMouseButtonDown(int button) => down[button];
        public static bool GetMouseButtonUp(int button) => up[button];
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
        public static bool GetKey(KeyCode key) => keys.Contains(key);
    }

    public static class Screen
    {
        public static int width, height;
    }

    public static class GUI
    {
        /// <summary>What OnGUI drew in the last frame.</summary>
        public static readonly List<string> labels = new List<string>();

        /// <summary>True in the frame in which button 0 goes down inside rect (GUI y runs down from the top).</summary>
        public static bool Button(Rect rect, string text) =>
            Input.GetMouseButtonDown(0) && rect.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));

        public static void Label(Rect rect, string text) => labels.Add(text);
    }

    /// <summary>The ad plugin: "showADX" answers true and one frame later sends "OnADXClosed" to the object named by args[0].</summary>
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className) { }

        public T Call<T>(string method, params object[] args)
        {
            if (method.StartsWith("show"))
                Engine.Later(() => GameObject.Find((string)args[0])?.SendMessage("On" + method.Substring(4) + "Closed", "closed"));
            return (T)(object)true;
        }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed;
        Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        void Update()
        {
            if (destination == null) return;
            Vector3 to = destination.Value - transform.position;
            float step = speed * Time.deltaTime, distance = to.magnitude;
            if (distance < 1e-4f) return;
            transform.position += distance <= step ? to : to / distance * step;
            transform.localEulerAngles = new Vector3(0, (float)(Math.Atan2(to.x, to.z) * 180 / Math.PI), 0);
        }
    }
}
