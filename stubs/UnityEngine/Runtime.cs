// Stand-in for Unity's runtime services: Time, Input (fed by the host), Screen, Application,
// PlayerPrefs (a JSON file in persistentDataPath), Resources (files under Resources/ beside the
// program, prefabs as layout files), Debug, Handheld and the yield instructions.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }

        internal static void Advance()
        {
            // Each frame advances by the host's fixed step rather than by measured time as in
            // Unity, so deltaTime is that step times timeScale and is 0 while timeScale is 0.
            deltaTime = EngineHost.FrameSeconds * timeScale;
            time += deltaTime;
            unscaledTime += EngineHost.FrameSeconds;
        }

        internal static void Reset()
        {
            timeScale = 1;
            deltaTime = time = unscaledTime = 0;
        }
    }

    public enum KeyCode
    {
        None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Space, Escape
    }

    public enum TouchPhase
    {
        Began, Moved, Stationary, Ended, Canceled
    }

    public struct Touch
    {
        public int fingerId;
    }

    public static class Input
    {
        static KeyCode s_key;
        static TouchPhase? s_phase;
        static bool s_touchScreen = true;
        internal static bool s_onControl;
        public static Vector3 mousePosition { get; private set; }

        public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && key == s_key;
        public static bool GetMouseButtonDown(int button) => button == 0 && s_phase == TouchPhase.Began;
        public static bool GetMouseButton(int button) => button == 0 && (s_phase == TouchPhase.Began || s_phase == TouchPhase.Moved);
        public static bool GetMouseButtonUp(int button) => button == 0 && s_phase == TouchPhase.Ended;
        public static int touchCount => s_phase == null || !s_touchScreen ? 0 : 1;

        public static Touch GetTouch(int index)
        {
            if (index >= touchCount)
            {
                throw new ArgumentException("Index out of bounds.");
            }
            return new Touch { fingerId = 0 };
        }

        /// <summary>Not Unity's: the host's press (Began), drag (Moved) or release (Ended) for the next frame.</summary>
        public static void SetTouch(TouchPhase phase, float x, bool onControl)
        {
            s_phase = phase;
            s_onControl = onControl;
            // Only x follows the host here; y is always a quarter of the screen height, while
            // Unity's mousePosition follows the real pointer on both axes.
            mousePosition = new Vector3(x, Screen.height / 4f, 0);
        }

        /// <summary>Not Unity's: false makes the host's press mouse button 0 alone, with no touch, as on a desktop.</summary>
        public static void SetTouchScreen(bool touchScreen)
        {
            s_touchScreen = touchScreen;
        }

        /// <summary>Not Unity's: the host's key press for the next frame.</summary>
        public static void SetKeyDown(KeyCode key)
        {
            s_key = key;
        }

        internal static void EndFrame()
        {
            s_key = KeyCode.None;
            s_phase = null;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;

        public static void SetResolution(int w, int h, bool fullscreen)
        {
            width = w;
            height = h;
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        /// <summary>The folder named by PERSISTENT_DATA_PATH, else ./SaveData.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Path.GetFullPath(Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? "SaveData");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        static Store s_store;
        static string s_file;

        /// <summary>Read from the file on first use, and again when persistentDataPath changes.</summary>
        static Store __Store()
        {
            string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
            if (file != s_file)
            {
                s_file = file;
                s_store = File.Exists(file) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(file)) : new Store();
            }
            return s_store;
        }

        static void __Write()
        {
            File.WriteAllText(s_file, JsonConvert.SerializeObject(s_store, Formatting.Indented));
        }

        public static int GetInt(string key, int defaultValue = 0) => __Store().ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => __Store().strings.TryGetValue(key, out string v) ? v : defaultValue;
        public static bool HasKey(string key) => __Store().ints.ContainsKey(key) || s_store.strings.ContainsKey(key);

        public static void SetInt(string key, int value)
        {
            __Store().strings.Remove(key);
            s_store.ints[key] = value;
            // Every change is written to the file at once, while Unity keeps changes in memory
            // until PlayerPrefs.Save or a normal quit.
            __Write();
        }

        public static void SetString(string key, string value)
        {
            __Store().ints.Remove(key);
            s_store.strings[key] = value;
            __Write();
        }

        public static void DeleteKey(string key)
        {
            __Store().ints.Remove(key);
            s_store.strings.Remove(key);
            __Write();
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

        /// <summary>
        /// Loads Resources/path with the first extension found: .prefab (a layout: one line per
        /// object, its path from the root "." then its component names, or "inactive" for an object
        /// that starts inactive), .png/.jpg, .wav or .txt.
        /// </summary>
        public static Object Load(string path)
        {
            if (s_loaded.TryGetValue(path, out Object cached))
            {
                return cached;
            }
            string root = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            Object obj = null;
            if (File.Exists(root + ".prefab"))
            {
                obj = __Layout(path, File.ReadAllLines(root + ".prefab"));
            }
            else if (File.Exists(root + ".png") || File.Exists(root + ".jpg"))
            {
                Texture2D tex = new Texture2D(2, 2) { name = Path.GetFileName(path) };
                tex.LoadImage(File.ReadAllBytes(File.Exists(root + ".png") ? root + ".png" : root + ".jpg"));
                obj = tex;
            }
            else if (File.Exists(root + ".wav"))
            {
                obj = new AudioClip(Path.GetFileName(path), File.ReadAllBytes(root + ".wav"));
            }
            else if (File.Exists(root + ".txt"))
            {
                obj = new TextAsset(File.ReadAllText(root + ".txt")) { name = Path.GetFileName(path) };
            }
            if (obj != null)
            {
                s_loaded[path] = obj;
            }
            return obj;
        }

        static GameObject __Layout(string path, string[] lines)
        {
            Type[] ui = path.StartsWith("Panel/") ? new[] { typeof(RectTransform) } : new Type[0];
            GameObject root = null;
            foreach (string line in lines)
            {
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                {
                    continue;
                }
                int slash = words[0].LastIndexOf('/');
                GameObject go = new GameObject(words[0] == "." ? Path.GetFileName(path) : words[0].Substring(slash + 1), ui) { m_inScene = false };
                if (root == null)
                {
                    root = go;
                }
                else
                {
                    go.transform.SetParent(slash < 0 ? root.transform : root.transform.Find(words[0].Substring(0, slash)), false);
                }
                for (int i = 1; i < words.Length; i++)
                {
                    if (words[i] == "inactive")
                    {
                        go.SetActive(false);
                        continue;
                    }
                    Type type = typeof(Object).Assembly.GetType("UnityEngine." + words[i]) ?? typeof(Object).Assembly.GetType("UnityEngine.UI." + words[i]);
                    typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
                }
            }
            return root;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            s_loaded.Clear();
            // The cache is emptied and the operation is done at once, while Unity's unload
            // finishes over later frames.
            return new AsyncOperation { isDone = true };
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            // Prints a line instead of vibrating a device.
            Console.WriteLine("Handheld.Vibrate");
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    public abstract class CustomYieldInstruction
    {
        /// <summary>
        /// Unity's CustomYieldInstruction implements IEnumerator; this stub declares only
        /// keepWaiting.
        /// </summary>
        public abstract bool keepWaiting { get; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
