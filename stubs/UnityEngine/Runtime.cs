// Stand-in for the Unity engine, not the engine itself: the little runtime that runs src/'s
// scripts. The start registers the scenes, sets the input, reports which colliders touch and
// steps the frames; each frame calls Awake and Start, moves the bodies, calls Update, resumes the
// coroutines, then carries out the due destroys and a requested scene load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class Runtime
    {
        public const float FrameLength = 1f / 60f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly List<string> played = new List<string>();
        public static bool quit;
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static int activeScene = -1, sceneToLoad = -1;

        class Routine { public MonoBehaviour owner; public IEnumerator body; public float wait; public int frame; }
        class Doom { public GameObject target; public float left; }
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Doom> dooms = new List<Doom>();
        static int frame;

        public static IEnumerable<T> Live<T>() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        // Input for the next frame; a click or a key is down for that frame alone.
        public static void SetInput(bool click, bool key, float mouseX = 0, float mouseY = 0)
        {
            Input.click = click;
            Input.key = key;
            Input.mouseX = mouseX;
            Input.mouseY = mouseY;
        }

        // Contacts are not computed: the start reports them. Each side's behaviours get
        // OnTriggerEnter2D with the other's collider, unless one collider is disabled or hidden.
        public static bool Touch(Collider2D a, Collider2D b)
        {
            if (!Touchable(a) || !Touchable(b)) return false;
            Send(a.gameObject, b);
            Send(b.gameObject, a);
            return true;
        }

        static bool Touchable(Collider2D c) => c != null && c.enabled && c.gameObject.activeInHierarchy;

        static void Send(GameObject target, Collider2D other)
        {
            foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
                Call(b, "OnTriggerEnter2D", other);
        }

        // Runs one frame; true when a scene was loaded at its end.
        public static bool Frame()
        {
            frame++;
            Time.deltaTime = FrameLength * Time.timeScale;
            foreach (MonoBehaviour b in Live<MonoBehaviour>()) Wake(b);
            foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => b.enabled && !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (Rigidbody2D body in Live<Rigidbody2D>()) body.Step(Time.deltaTime);
            foreach (MonoBehaviour b in Live<MonoBehaviour>().Where(b => b.enabled)) Call(b, "Update");
            foreach (Routine r in routines.ToList())
            {
                if (r.owner == null || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.frame != frame && (r.wait -= Time.deltaTime) <= 0) Resume(r);
            }
            SetInput(false, false);
            foreach (Doom d in dooms.ToList())
            {
                if ((d.left -= Time.deltaTime) > 0) continue;
                dooms.Remove(d);
                foreach (GameObject o in objects.Where(o => o.transform.IsUnder(d.target.transform))) o.destroyed = true;
                objects.RemoveAll(o => o.destroyed);
            }
            if (sceneToLoad < 0) return false;
            foreach (GameObject o in objects) o.destroyed = true;
            objects.Clear();
            routines.Clear();
            dooms.Clear();
            activeScene = sceneToLoad;
            sceneToLoad = -1;
            scenes[activeScene].build();
            foreach (MonoBehaviour b in Live<MonoBehaviour>()) Wake(b);
            return true;
        }

        static void Wake(MonoBehaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            Call(b, "Awake");
        }

        // Like the engine, an exception in a script is reported and the frame goes on.
        static void Call(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine($"{b.GetType().Name}.{message}: {e.InnerException.GetType().Name}: {e.InnerException.Message}");
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body, frame = frame };
            routines.Add(r);
            Resume(r);
        }

        static void Resume(Routine r)
        {
            if (r.body.MoveNext()) r.wait = r.body.Current is WaitForSeconds w ? w.seconds : 0;
            else routines.Remove(r);
        }

        internal static void Destroy(GameObject target, float t)
        {
            if (target is not null) dooms.Add(new Doom { target = target, left = t });
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        internal static bool click, key;
        internal static float mouseX, mouseY;
        public static bool anyKeyDown => click || key;
        public static bool GetMouseButtonDown(int button) => button == 0 && click;
        public static bool GetMouseButton(int button) => button == 0 && click;
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0;
    }

    public enum SystemLanguage
    {
        Arabic, Belarusian, ChineseSimplified, ChineseTraditional, Czech, Danish, Dutch, English, Finnish,
        French, German, Greek, Hebrew, Hungarian, Indonesian, Italian, Japanese, Korean, Norwegian, Polish,
        Portuguese, Romanian, Russian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
    }

    public static class Application
    {
        // Ends the start's loop; a test process goes on.
        public static void Quit() => Runtime.quit = true;

        // From the machine's UI culture, by the first word of its English name.
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                if (culture.TwoLetterISOLanguageName == "zh")
                    return Regex.IsMatch(culture.Name, "Hant|TW|HK|MO") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                return Enum.TryParse(culture.EnglishName.Split(' ')[0], out SystemLanguage language) ? language : SystemLanguage.Unknown;
            }
        }
    }

    // Kept in a text file, a "key<TAB>value" a line, so that the records outlive a run. The
    // environment variable PLAYERPREFS_FILE names it; by default PlayerPrefs.txt in the working folder.
    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";
                if (path != loadedFrom)
                {
                    loadedFrom = path;
                    prefs = !File.Exists(path) ? new Dictionary<string, string>() : File.ReadAllLines(path)
                        .Select(line => line.Split('\t', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
                }
                return prefs;
            }
        }

        static void Set(string key, string value)
        {
            Prefs[key] = value;
            File.WriteAllLines(loadedFrom, prefs.Select(p => p.Key + "\t" + p.Value));
        }

        public static int GetInt(string key, int defaultValue = 0) =>
            Prefs.TryGetValue(key, out string value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int number)
            ? number : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static string GetString(string key, string defaultValue = "") =>
            Prefs.TryGetValue(key, out string value) ? value : defaultValue;
        public static void SetString(string key, string value) => Set(key, value);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        // The start registers each scene's builder; the build index is the order of registration.
        public static void AddScene(string name, Action build) => Runtime.scenes.Add((name, build));

        // Takes effect at the end of the current frame.
        public static void LoadScene(int sceneBuildIndex) => Runtime.sceneToLoad = sceneBuildIndex;
        public static void LoadScene(string sceneName) => LoadScene(Runtime.scenes.FindIndex(s => s.name == sceneName));

        public static Scene GetActiveScene() =>
            new Scene { buildIndex = Runtime.activeScene, name = Runtime.scenes[Runtime.activeScene].name };
    }
}
