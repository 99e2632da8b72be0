// Stand-in for the rest of the game engine (UnityEngine) that the scripts use: input, camera,
// screen, application, logging, JSON, animator, audio, particles and art placeholders. It draws
// nothing and plays no sound; the Input setters are the host's entry points, not engine API.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Space = 32, A = 97, D = 100, S = 115, W = 119 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    // Axes, keys, mouse buttons and touches as the host last set them; Down and Up hold only in
    // the frame that follows the change.
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly Dictionary<KeyCode, (bool down, int frame)> keys = new Dictionary<KeyCode, (bool, int)>();
        static readonly Dictionary<int, (bool down, int frame)> buttons = new Dictionary<int, (bool, int)>();
        static Touch[] touches = new Touch[0];

        public static Vector3 mousePosition { get; set; }
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        /// <summary>
        /// An axis never set gives 0. Unity throws ArgumentException for an axis not set up in its
        /// input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0f;
        public static bool GetKey(KeyCode key) => keys.TryGetValue(key, out var k) && k.down;
        public static bool GetKeyDown(KeyCode key) => keys.TryGetValue(key, out var k) && k.down && k.frame == Time.frameCount;
        public static bool GetKeyUp(KeyCode key) => keys.TryGetValue(key, out var k) && !k.down && k.frame == Time.frameCount;
        public static bool GetMouseButton(int button) => buttons.TryGetValue(button, out var b) && b.down;
        public static bool GetMouseButtonDown(int button) => buttons.TryGetValue(button, out var b) && b.down && b.frame == Time.frameCount;
        public static bool GetMouseButtonUp(int button) => buttons.TryGetValue(button, out var b) && !b.down && b.frame == Time.frameCount;

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void SetKey(KeyCode key, bool down) => keys[key] = (down, Time.frameCount + 1);
        public static void SetMouseButton(int button, bool down) => buttons[button] = (down, Time.frameCount + 1);
        public static void SetTouches(params Touch[] current) => touches = current;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080, and the camera conversions below use these values. Unity reports
        /// the real window or display size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    // An orthographic camera centred on its position.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>
        /// Takes the camera on the first active object tagged MainCamera without checking that it
        /// is enabled. Unity gives the first enabled camera with that tag.
        /// </summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        float UnitsPerPixel => orthographicSize * 2 / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Camera rotation is ignored, and the view is taken as looking along +z. Unity applies
            // the whole camera transform.
            var c = transform.position;
            return new Vector3(c.x + (position.x - Screen.width / 2f) * UnitsPerPixel, c.y + (position.y - Screen.height / 2f) * UnitsPerPixel, c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var c = transform.position;
            return new Vector3((position.x - c.x) / UnitsPerPixel + Screen.width / 2f, (position.y - c.y) / UnitsPerPixel + Screen.height / 2f, position.z - c.z);
        }
    }

    public static class RectTransformUtility
    {
        // A null camera, or one on no object, gives the point itself, as for an overlay canvas.
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) =>
            cam is null || cam.gameObject is null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
    }

    public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        static string dataPath;

        /// <summary>The folder for saved data; the host or a test may point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get
            {
                dataPath ??= Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "fish-game");
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set => dataPath = value;
        }

        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate { get; set; } = -1;
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    public static class Debug
    {
        public static bool isDebugBuild => false;
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
        public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
    }

    // Public and [SerializeField] fields, enums as numbers.
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { SerializedFieldsOnly } }
        };

        static void SerializedFieldsOnly(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object) return;
            info.Properties.Clear();
            // Fields of any class are written. Unity's JsonUtility writes a field of a custom
            // class type only when that class is marked Serializable.
            foreach (var field in info.Type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (field.IsDefined(typeof(NonSerializedAttribute)) || !(field.IsPublic || field.IsDefined(typeof(SerializeField)))) continue;
                var property = info.CreateJsonPropertyInfo(field.FieldType, field.Name);
                property.Get = field.GetValue;
                property.Set = field.SetValue;
                info.Properties.Add(property);
            }
        }

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    // Animates nothing: triggers are accepted and forgotten.
    public class Animator : Behaviour
    {
        public float speed = 1f;
        public bool isInitialized => IsLive;
        public void SetTrigger(string name) { }
        public void Rebind() { }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    // Plays nothing; it counts as playing until its clip's length has passed.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        double stopTime = double.NegativeInfinity;

        public bool isPlaying => clip != null && Time.timeAsDouble < stopTime;
        public void Play() => stopTime = clip != null ? Time.timeAsDouble + clip.length : double.NegativeInfinity;
        public void Stop() => stopTime = double.NegativeInfinity;
    }

    public enum ParticleSystemStopAction { None, Disable, Destroy, Callback }

    // Emits nothing; it plays on enable when playOnAwake, stops after its duration unless it
    // loops, and then applies its stop action.
    public class ParticleSystem : Component
    {
        [SerializeField] float duration = 5f;
        [SerializeField] bool loop = true;
        [SerializeField] bool playOnAwake = true;
        [SerializeField] ParticleSystemStopAction stopAction;
        [SerializeField] float shapeLength = 5f;
        public float startSpeed = 5f;
        bool playing;
        double playStart;

        public MainModule main => new MainModule(this);
        public ShapeModule shape => new ShapeModule(this);
        public bool isPlaying => playing;
        public bool isStopped => !playing;

        public void Play()
        {
            playing = true;
            playStart = Time.timeAsDouble;
        }

        public void Stop() => playing = false;

        void OnEnable()
        {
            if (playOnAwake) Play();
        }

        void OnDisable() => playing = false;

        void Update()
        {
            if (!playing || loop || Time.timeAsDouble - playStart < duration) return;
            playing = false;
            if (stopAction == ParticleSystemStopAction.Disable) gameObject.SetActive(false);
            else if (stopAction == ParticleSystemStopAction.Destroy) Destroy(gameObject);
        }

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public float duration { get => system.duration; set => system.duration = value; }
            public bool loop { get => system.loop; set => system.loop = value; }
            public bool playOnAwake { get => system.playOnAwake; set => system.playOnAwake = value; }
            public ParticleSystemStopAction stopAction { get => system.stopAction; set => system.stopAction = value; }
        }

        public struct ShapeModule
        {
            readonly ParticleSystem system;
            internal ShapeModule(ParticleSystem system) { this.system = system; }
            public float length { get => system.shapeLength; set => system.shapeLength = value; }
        }
    }

    // Blank placeholders for the missing art.
    public class Sprite : Object { }
    public class Material : Object { }
    public class RenderTexture : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public static class Graphics
    {
        /// <summary>
        /// The body is empty, so nothing is copied. Unity renders source into dest through the
        /// material.
        /// </summary>
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat) { }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        /// <summary>The snapshot last transitioned to; the host may read it.</summary>
        public AudioMixerSnapshot current { get; internal set; }
    }

    public class AudioMixerSnapshot : Object
    {
        public AudioMixerSnapshot(AudioMixer mixer, string name)
        {
            audioMixer = mixer;
            this.name = name;
        }

        public AudioMixer audioMixer { get; }
        /// <summary>
        /// Switches at once and ignores timeToReach. Unity blends to the snapshot over that time.
        /// </summary>
        public void TransitionTo(float timeToReach) => audioMixer.current = this;
    }
}
