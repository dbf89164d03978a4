// Stand-in for the Unity engine: the frame loop and coroutines, time, levels, logging, prefs,
// resources and downloads. Engine is the host's handle: it runs frames and builds loaded levels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
            public float until;
        }

        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frameCount;
        internal static int? levelToLoad;
        // The host's builder for the scene of a loaded level.
        public static Action<int> levelBuilder;
        public static readonly List<string> errors = new List<string>();

        public static void Frame()
        {
            foreach (var c in Live().Where(c => !c.awoken))
            {
                c.awoken = true;
                Call(c, "Awake", out _);
            }
            foreach (var c in Live().Where(c => !c.started))
            {
                c.started = true;
                if (Call(c, "Start", out object result) && result is IEnumerator steps) Run((MonoBehaviour)c, steps);
            }
            Each("Update");
            // Coroutines are dropped only when their object leaves the scene and keep stepping
            // while it is inactive, unlike Unity, which stops a script's coroutines when its
            // object is deactivated.
            foreach (var r in routines.ToList())
                if (!r.owner.gameObject.inScene) routines.Remove(r);
                else if (r.frame < frameCount && Time.time >= r.until) Step(r);
            Each("LateUpdate");
            Each("OnGUI");
            if (levelToLoad is int level)
            {
                levelToLoad = null;
                foreach (var g in GameObject.scene.Where(g => !g.kept).ToList()) g.Remove();
                levelBuilder?.Invoke(level);
            }
            Input.EndFrame();
            Time.time += Time.deltaTime;
            frameCount++;
        }

        public static void Reset()
        {
            GameObject.scene.Clear();
            routines.Clear();
            errors.Clear();
            levelToLoad = null;
            PlayerPrefs.DeleteAll();
            EncryptedPlayerPrefs.values.Clear();
            Input.touches = new Touch[0];
            Input.EndFrame();
            Input2.connected = Input2.pro = false;
        }

        static List<Component> Live() => GameObject.scene.Where(g => g.active).SelectMany(g => g.components).ToList();

        static void Each(string methodName)
        {
            foreach (var c in Live())
                if (c.gameObject.active && c.gameObject.inScene) Call(c, methodName, out _);
        }

        // Calls a script's method by name, as the engine does, logging what it throws.
        internal static bool Call(Component c, string methodName, out object result)
        {
            var key = (c.GetType(), methodName);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = c.GetType().GetMethod(methodName,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            result = null;
            if (method == null) return false;
            try
            {
                result = method.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        internal static void Run(MonoBehaviour owner, IEnumerator steps)
        {
            var r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            bool more = false;
            try
            {
                more = r.steps.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.frame = frameCount;
            r.until = r.steps.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }
    }

    public static class Time
    {
        public static float time;
        /// <summary>
        /// Time advances a fixed 0.02 seconds each frame, unlike Unity, where deltaTime is the
        /// measured length of the last frame.
        /// </summary>
        public static float deltaTime = 0.02f;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Application
    {
        public static void LoadLevel(int index)
        {
            Console.WriteLine("LoadLevel " + index);
            Engine.levelToLoad = index;
        }

        /// <summary>
        /// OpenURL and Quit only print their call, unlike Unity, which opens the address in a
        /// browser and closes the player.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

        public static void Quit() => Console.WriteLine("Quit");
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message)
        {
            Engine.errors.Add(message.ToString());
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception) => LogError(exception.ToString());
    }

    // Held in memory for the run.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key) => prefs.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static float GetFloat(string key) => prefs.TryGetValue(key, out var v) && v is float f ? f : 0;
        public static string GetString(string key) => prefs.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void Save() { }
        public static void DeleteAll() => prefs.Clear();
    }

    // A prefab is the placeholder file Resources/<path>.prefab beside the program: an object of
    // that name with a GUITexture, kept outside the scene until instantiated.
    public static class Resources
    {
        public static Object Load(string path)
        {
            if (!File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab"))) return null;
            var prefab = new GameObject(Path.GetFileName(path), false);
            prefab.AddComponent<GUITexture>();
            return prefab;
        }
    }

    // Downloads when it is made, so it is done when yielded.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public string text = "", error;

        public WWW(string url)
        {
            try
            {
                var response = client.GetAsync(url).Result;
                text = response.Content.ReadAsStringAsync().Result;
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = (e.InnerException ?? e).Message;
            }
        }
    }
}
