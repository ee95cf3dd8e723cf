// Stand-in for the Unity engine (a host program, not rebuilt): time, input, assets, saved
// preferences and the components the game's scripts call. Nothing is rendered, simulated by physics
// or played as sound; these classes hold the values the scripts set and read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode { None, A, D, F, Q, S, X, Z }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        internal static readonly HashSet<string> buttonsUp = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
        public static bool GetButtonUp(string buttonName) { return buttonsUp.Contains(buttonName); }
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float value) ? value : 0; }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard error rather than to the Unity console.
        /// </summary>
        public static void Log(object message) { Console.Error.WriteLine(message); }
    }

    public static class Resources
    {
        // A prefab registered by the host, else a file under the Resources folder beside the build.
        public static Object Load(string path)
        {
            string name = Path.GetFileName(path);
            if (Host.prefabs.TryGetValue(path, out Func<GameObject> build)) return new Prefab(name, build);
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (File.Exists(file + ".png")) return new Texture2D { name = name };
            string text = new[] { ".csv", ".txt" }.Select(ext => file + ext).FirstOrDefault(File.Exists);
            return text == null ? null : new TextAsset { name = name, text = File.ReadAllText(text) };
        }
    }

    // Kept in memory for the run.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";

        // Scenes are not written: loading one records its name and clears the current scene.
        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            foreach (GameObject go in Host.objects.ToList()) Object.Destroy(go);
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); }
        }
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class TextAsset : Object
    {
        public string text;
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        // The state the host has the animator in.
        public AnimatorStateInfo currentState;

        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float value) ? value : 0; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        /// <summary>
        /// The layerIndex is ignored: every layer reports the one currentState the host set,
        /// whereas Unity reports each layer's own state.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return currentState; }
    }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    // Records which clip plays; no clip is animated.
    public class Animation : Behaviour
    {
        string playing;

        public void Play(string animation) { playing = animation; }
        /// <summary>
        /// Stays true for the last clip played, whereas Unity's IsPlaying turns false once a
        /// non-looping clip ends.
        /// </summary>
        public bool IsPlaying(string name) { return playing == name; }
    }

    // Holds velocities; there is no physics step, so forces only change the velocity.
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;

        /// <summary>
        /// Unity's default ForceMode.Force divides by mass and applies on the next physics step;
        /// this stub ignores mass and adds force times deltaTime to the velocity at once.
        /// </summary>
        public void AddForce(Vector3 force) { velocity += force * Time.deltaTime; }
    }

    public class Collider : Component { }

    public class CapsuleCollider : Collider
    {
        public float height = 2;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public struct ContactPoint
    {
        public Vector3 normal;
    }

    // Filled by the host when it delivers a collision.
    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;
        public Vector3 relativeVelocity;
    }

    // Nothing is heard: Play only marks the source as playing.
    public class AudioSource : Behaviour
    {
        float level = 1;
        public float volume { get { return level; } set { level = Mathf.Clamp01(value); } }
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying never returns to false here, whereas in Unity it turns false when the clip
        /// ends or the source stops.
        /// </summary>
        public void Play() { isPlaying = true; }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class HideInInspector : Attribute { }
}

namespace UnityEngine.Analytics
{
    // Records the events instead of sending them.
    public static class Analytics
    {
        public static readonly List<KeyValuePair<string, IDictionary<string, object>>> events = new List<KeyValuePair<string, IDictionary<string, object>>>();

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            events.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData));
        }
    }
}
