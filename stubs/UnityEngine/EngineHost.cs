// The engine stand-in's own loop, in place of the Unity player's: it keeps the objects, builds the
// scene that the player registered under a name, and runs fixed frames of 0.02 s (Start, FixedUpdate
// with 2D physics, Update, coroutines, tweens, then the frame's destroys). The player drives it:
// settings, input, the app's pause, and frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Something that takes the whole screen and stops the game's frames while it lasts (an ad).
    /// </summary>
    public interface IInterruption
    {
        void Advance(float seconds);
        void Close();
    }

    public static class EngineHost
    {
        public const float FrameTime = 0.02f;
        internal const string DontDestroyScene = "DontDestroyOnLoad";

        public static string PrefsPath = "playerprefs.json";
        public static int Seed = 1;
        public static string ApplicationIdentifier = string.Empty;
        public static NetworkReachability Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int ScreenWidth = 1080, ScreenHeight = 1920;
        public static TextWriter Output = Console.Out;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static int serial, suspend;
        internal static string activeScene = string.Empty, pendingScene;
        static float fixedTime;

        public static IInterruption Interruption { get; internal set; }
        public static bool IsQuit { get; internal set; }
        public static bool IsBackground { get; private set; }

        /// <summary>Drops every object and all state, and takes the settings anew.</summary>
        public static void Reset()
        {
            foreach (var go in objects.Where(g => g.transform.parent == null).ToArray()) DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            pendingDestroy.Clear();
            scenes.Clear();
            pendingScene = null;
            activeScene = string.Empty;
            fixedTime = 0;
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            Interruption = null;
            IsQuit = IsBackground = false;
            Input.EndFrame();
            SceneManagement.SceneManager.sceneLoaded = null;
            Physics2D.Clear();
            DG.Tweening.DOTween.Clear();
            GoogleMobileAds.Api.AdNetwork.Clear();
            PlayerPrefs.Load(PrefsPath);
            Random.generator = new System.Random(Seed);
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Marks an object built by the player as a prefab or asset: outside every scene.</summary>
        public static void MakePrefab(GameObject go) => go.isPrefab = true;

        public static void Touch(TouchPhase phase, Vector2 position) => Input.touches.Add(new Touch { phase = phase, position = position });

        public static void PressKey(KeyCode key) => Input.keys.Add(key);

        /// <summary>The app goes to the background or comes back: every behaviour hears of it.</summary>
        public static void SetBackground(bool background)
        {
            if (IsBackground == background) return;
            IsBackground = background;
            SendApplicationPause(background);
        }

        internal static void SendApplicationPause(bool pause)
        {
            // Only OnApplicationPause reaches behaviours in this stub; Unity also sends
            // OnApplicationFocus when the app loses or regains focus.
            foreach (var b in behaviours.ToArray())
            {
                if (b.enabledState) b.Send("OnApplicationPause", pause);
            }
        }

        public static void Frame()
        {
            if (IsQuit || IsBackground) return;
            if (Interruption != null)
            {
                Interruption.Advance(FrameTime);
                Input.EndFrame();
                return;
            }
            if (pendingScene != null) LoadPendingScene();
            RunStarts();
            // Each frame advances time by exactly FrameTime times the time scale, however much
            // real time passes; Unity's frame length follows the real time each frame takes.
            float dt = FrameTime * Time.timeScale;
            Time.deltaTime = dt;
            Time.time += dt;
            fixedTime += dt;
            while (fixedTime >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedTime -= Time.fixedDeltaTime;
                SendAll("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
            }
            // No LateUpdate is sent in this stub; Unity calls it on enabled behaviours after
            // Update each frame.
            SendAll("Update");
            foreach (var b in behaviours.ToArray())
            {
                if (b.enabledState && b.coroutines.Count > 0) b.StepCoroutines();
            }
            DG.Tweening.DOTween.Step(dt, FrameTime);
            foreach (var o in pendingDestroy.ToArray()) DestroyNow(o);
            pendingDestroy.Clear();
            Input.EndFrame();
        }

        static void SendAll(string message)
        {
            foreach (var b in behaviours.ToArray())
            {
                if (b.started && b.enabledState && !b.destroyed) b.Send(message);
            }
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var ready = behaviours.Where(b => !b.started && b.enabledState && !b.destroyed).ToList();
                if (ready.Count == 0) return;
                foreach (var b in ready)
                {
                    if (b.started || !b.enabledState || b.destroyed) continue;
                    b.started = true;
                    b.Send("Start");
                }
            }
        }

        static void LoadPendingScene()
        {
            string next = pendingScene;
            pendingScene = null;
            foreach (var go in objects.Where(g => g.transform.parent == null && !g.isPrefab && g.sceneName != DontDestroyScene).ToArray())
            {
                DestroyNow(go);
            }
            activeScene = next;
            if (!scenes.TryGetValue(next, out var build))
            {
                Debug.LogError("Scene '" + next + "' couldn't be loaded");
                return;
            }
            int first = behaviours.Count;
            suspend++;
            try { build(); }
            finally { suspend--; }
            foreach (var b in behaviours.Skip(first).ToList()) Refresh(b.gameObject, b);
            SceneManagement.SceneManager.RaiseSceneLoaded(next);
        }

        /// <summary>
        /// Brings the behaviours of an object and its children (or just b) in line with whether
        /// they are active: Awake the first time, OnEnable, or OnDisable.
        /// </summary>
        internal static void Refresh(GameObject go, MonoBehaviour b = null)
        {
            if (suspend > 0 || go.destroyed || go.IsPrefab) return;
            var list = b != null ? new List<MonoBehaviour> { b } : go.GetComponentsInChildren<MonoBehaviour>(true).ToList();
            foreach (var mb in list)
            {
                if (mb.destroyed) continue;
                if (mb.gameObject.activeInHierarchy)
                {
                    if (!mb.awoken)
                    {
                        mb.awoken = true;
                        mb.Send("Awake");
                    }
                    if (!mb.destroyed && mb.gameObject.activeInHierarchy && mb.enabled && !mb.enabledState)
                    {
                        mb.enabledState = true;
                        mb.Send("OnEnable");
                    }
                }
                else if (mb.enabledState)
                {
                    mb.enabledState = false;
                    mb.coroutines.Clear();
                    mb.Send("OnDisable");
                }
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToArray()) DestroyNow(c);
                go.destroyed = true;
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                objects.Remove(go);
                return;
            }
            if (o is MonoBehaviour mb)
            {
                if (mb.enabledState)
                {
                    mb.enabledState = false;
                    mb.Send("OnDisable");
                }
                if (mb.awoken) mb.Send("OnDestroy");
                mb.coroutines.Clear();
                behaviours.Remove(mb);
            }
            o.destroyed = true;
            if (o is Component comp && !(o is Transform)) comp.gameObject.components.Remove(comp);
        }
    }
}
