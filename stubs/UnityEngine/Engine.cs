// Stand-in for Unity's engine, not Unity: the frame loop, scenes, input, time and the printed lines.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>What the host drives: scenes built in code, fixed frames of 1/60 s, button clicks.</summary>
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<(float time, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();
        internal static Dictionary<string, System.Action> scenes;
        internal static string nextScene;
        internal static bool building;
        public static bool quit;
        static int frame;

        public static void Print(string line) => System.Console.WriteLine(Time.time.ToString("F3", CultureInfo.InvariantCulture) + " " + line);

        public static void Start(Dictionary<string, System.Action> sceneBuilders, string firstScene)
        {
            objects.Clear();
            invokes.Clear();
            scenes = sceneBuilders;
            quit = false;
            frame = -1;
            nextScene = firstScene;
            Frame();
        }

        /// <summary>One frame with these keys going down: scene load, Starts, Updates, then due Invokes.</summary>
        public static void Frame(params KeyCode[] keys)
        {
            if (quit) return;
            // Every frame lasts exactly 1/60 s, so time is the frame count over 60, unlike Unity,
            // where frame length varies.
            Time.time = ++frame / 60f;
            Input.down = keys;
            if (nextScene != null) Load();
            var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var behaviour in behaviours.Where(b => Running(b) && !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var behaviour in behaviours.Where(b => Running(b) && b.started)) Call(behaviour, "Update");
            var due = invokes.Where(c => c.time <= Time.time + 0.0001f).ToList();
            invokes.RemoveAll(due.Contains);
            foreach (var call in due.Where(c => objects.Contains(c.target.gameObject))) Call(call.target, call.method);
        }

        /// <summary>What a UI button does: calls the public method on the active component of that class.</summary>
        public static void Click(string className, string method)
        {
            var target = objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<Behaviour>()
                .FirstOrDefault(b => b.enabled && b.GetType().Name == className);
            if (target == null) Print("[error] " + className + "." + method + ": no active " + className);
            else Call(target, method);
        }

        /// <summary>Ends the run, saving PlayerPrefs as Unity does on quitting.</summary>
        public static void End()
        {
            quit = true;
            PlayerPrefs.Save();
            Print("[quit]");
        }

        internal static void Call(object target, string method)
        {
            var info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                info?.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Print("[error] " + target.GetType().Name + "." + method + ": " + e.InnerException.Message);
            }
        }

        static bool Running(MonoBehaviour behaviour) =>
            behaviour.enabled && behaviour.gameObject.activeSelf && objects.Contains(behaviour.gameObject);

        static void Load()
        {
            objects.RemoveAll(o => !o.keep);
            string scene = nextScene;
            nextScene = null;
            Print("[scene] " + scene);
            int first = objects.Count;
            building = true;
            scenes[scene]();
            building = false;
            foreach (var built in objects.Skip(first).ToList())
            {
                if (built.activeSelf && objects.Contains(built)) built.Wake();
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime => 1f / 60f;
    }

    public static class Input
    {
        internal static KeyCode[] down = { };

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        /// <summary>
        /// Keys are down only for the frame they are passed in, so GetKey is the same as GetKeyDown
        /// here, unlike Unity, where GetKey stays true while a key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) => down.Contains(key);
    }

    public enum KeyCode { D, F, J, K, Return, Escape, Space, UpArrow, DownArrow, LeftArrow, RightArrow }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print(System.Convert.ToString(message, CultureInfo.InvariantCulture));
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the start of the next frame.</summary>
        public static void LoadScene(string sceneName) => Engine.nextScene = sceneName;
    }
}
