// Stand-in for the Unity engine's player loop and its services (UnityEngine): the frame loop
// that the example drives, time, input that the example feeds, screen, application, remote
// settings, scene loading and JSON.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text.Json;

namespace UnityEngine {
    /// <summary>
    /// The host's side: the example builds a scene inside LoadScene and steps the frames.
    /// </summary>
    public static class Engine {
        internal static List<GameObject> Objects = new List<GameObject>();
        internal static List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static int WakeSuspended;
        private static Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();
        private static string _pendingScene;

        /// <summary>
        /// Builds the named scene; SceneManager.LoadScene hands its scene name here.
        /// </summary>
        public static Action<string> SceneBuilder;

        public static bool QuitRequested { get; internal set; }

        public static IEnumerable<GameObject> GameObjects => Objects;

        /// <summary>
        /// Unloads the current scene, runs the build with every object asleep, then wakes them
        /// in the order they were made, as a loaded scene file does.
        /// </summary>
        public static void LoadScene(Action build) {
            foreach (GameObject go in Objects.Where(go => go.transform.parent == null).ToList())
                Disable(go);
            Objects = new List<GameObject>();
            Behaviours = new List<MonoBehaviour>();
            WakeSuspended++;
            try {
                build();
            } finally {
                WakeSuspended--;
            }
            foreach (GameObject go in Objects.ToList())
                if (go.activeInHierarchy)
                    foreach (MonoBehaviour behaviour in go.Components.OfType<MonoBehaviour>().ToList())
                        Wake(behaviour);
        }

        /// <summary>
        /// One frame: Start for the new, Update, coroutines, LateUpdate; then the one-frame input
        /// ends, remote settings answer after the first frame, and a requested scene loads.
        /// </summary>
        public static void Step(float deltaTime) {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            foreach (MonoBehaviour behaviour in Behaviours.ToList())
                if (behaviour.Enabled && !behaviour.Started) {
                    behaviour.Started = true;
                    Send(behaviour, "Start");
                }
            foreach (MonoBehaviour behaviour in Behaviours.ToList())
                if (behaviour.Enabled && behaviour.Started)
                    Send(behaviour, "Update");
            foreach (MonoBehaviour behaviour in Behaviours.ToList())
                foreach (Coroutine coroutine in behaviour.Coroutines.ToList())
                    if (behaviour.Enabled && behaviour.Coroutines.Contains(coroutine) && Time.frameCount >= coroutine.ResumeFrame && Time.time >= coroutine.ResumeTime)
                        Advance(behaviour, coroutine);
            foreach (MonoBehaviour behaviour in Behaviours.ToList())
                if (behaviour.Enabled && behaviour.Started)
                    Send(behaviour, "LateUpdate");
            Input.EndFrame();
            RemoteSettings.AnswerOnce();
            if (_pendingScene != null) {
                string scene = _pendingScene;
                _pendingScene = null;
                Console.WriteLine($"[Scene] {scene}");
                SceneBuilder(scene);
            }
        }

        internal static void RequestScene(string sceneName) { _pendingScene = sceneName; }

        internal static void Advance(MonoBehaviour behaviour, Coroutine coroutine) {
            if (!coroutine.Routine.MoveNext()) {
                behaviour.Coroutines.Remove(coroutine);
                return;
            }
            coroutine.ResumeFrame = Time.frameCount + 1;
            coroutine.ResumeTime = coroutine.Routine.Current is WaitForSeconds wait ? Time.time + wait.Seconds : 0f;
        }

        /// <summary>
        /// Awake (once) and OnEnable for every behaviour of the object and its active children.
        /// </summary>
        internal static void Wake(GameObject go) {
            if (WakeSuspended > 0 || !go.activeInHierarchy)
                return;
            foreach (MonoBehaviour behaviour in go.Components.OfType<MonoBehaviour>().ToList())
                Wake(behaviour);
            foreach (Transform child in go.transform.Children.ToList())
                Wake(child.gameObject);
        }

        internal static void Wake(MonoBehaviour behaviour) {
            if (WakeSuspended > 0 || !behaviour.gameObject.activeInHierarchy)
                return;
            if (!behaviour.Awoken) {
                behaviour.Awoken = true;
                Send(behaviour, "Awake");
            }
            if (!behaviour.Enabled && behaviour.gameObject.activeInHierarchy) {
                behaviour.Enabled = true;
                Send(behaviour, "OnEnable");
            }
        }

        /// <summary>
        /// OnDisable for every enabled behaviour of the object and its children; their coroutines
        /// stop.
        /// </summary>
        internal static void Disable(GameObject go) {
            foreach (MonoBehaviour behaviour in go.Components.OfType<MonoBehaviour>().Where(b => b.Enabled).ToList()) {
                behaviour.Enabled = false;
                behaviour.Coroutines.Clear();
                Send(behaviour, "OnDisable");
            }
            foreach (Transform child in go.transform.Children.ToList())
                Disable(child.gameObject);
        }

        /// <summary>
        /// Calls the message by name, private ones and those of base classes included.
        /// </summary>
        private static void Send(MonoBehaviour behaviour, string message) {
            Type type = behaviour.GetType();
            if (!_messages.TryGetValue((type, message), out MethodInfo method)) {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                _messages[(type, message)] = method;
            }
            try {
                method?.Invoke(behaviour, null);
            } catch (TargetInvocationException e) {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    public static class Time {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { None, Escape }

    /// <summary>
    /// What the example feeds holds for the next frame only.
    /// </summary>
    public static class Input {
        private static KeyCode _keyDown;
        private static bool _mouseDown;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetKeyDown(KeyCode key) => key == _keyDown;

        public static bool GetMouseButtonDown(int button) => button == 0 && _mouseDown;

        public static void PressKey(KeyCode key) { _keyDown = key; }

        public static void Tap(Vector3 position) {
            _mouseDown = true;
            mousePosition = position;
        }

        internal static void EndFrame() {
            _keyDown = KeyCode.None;
            _mouseDown = false;
        }
    }

    public static class Screen {
        public static int width => 1080;
        public static int height => 1920;
    }

    public enum RuntimePlatform { Android, IPhonePlayer }

    public static class Application {
        /// <summary>
        /// Fixed to Android: the game runs as on the phone.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;

        public static string identifier => "com.valratra.games.zigzag";

        public static string persistentDataPath { get; set; }

        public static void OpenURL(string url) { Console.WriteLine($"[Open URL] {url}"); }

        public static void Quit() { Engine.QuitRequested = true; }
    }

    /// <summary>
    /// Answers with the values the example was given; Completed is raised once, after the first
    /// frame, as the service answers.
    /// </summary>
    public static class RemoteSettings {
        private static Dictionary<string, string> _values = new Dictionary<string, string>();
        private static bool _answered;

        public static event Action<bool, bool, int> Completed;

        public static void SetServerValue(string key, string value) { _values[key] = value; }

        public static string GetString(string key) => _values.TryGetValue(key, out string value) ? value : "";

        internal static void AnswerOnce() {
            if (_answered)
                return;
            _answered = true;
            Completed?.Invoke(true, _values.Count > 0, 200);
        }
    }

    /// <summary>
    /// Public fields, as Unity's serializer writes them.
    /// </summary>
    public static class JsonUtility {
        private static JsonSerializerOptions _options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), _options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, _options);
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        /// <summary>
        /// The current scene is unloaded and the named one built at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
    }
}
