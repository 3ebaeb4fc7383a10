// Stand-ins for Unity's services: PlayerPrefs (kept in a plain JSON file whose path comes from the
// PLAYER_PREFS environment variable, playerprefs.json in the working folder by default), Debug,
// Application, Screen (1280x720), Camera.main (orthographic), Input (set by the host), WWW (a real
// HTTP GET) and SceneManager.LoadSceneAsync (builds the scene the host registered).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, JsonElement> values;
        public static string FilePath => Environment.GetEnvironmentVariable("PLAYER_PREFS") ?? "playerprefs.json";

        private static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, JsonElement>();
                return values;
            }
        }

        private static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            Save();
        }

        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static int GetInt(string key, int defaultValue = 0)
            => Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0)
            => Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
        public static string GetString(string key, string defaultValue = "")
            => Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;

        /// <summary>Empties the saved data; also forgets the cached file when its path changed.</summary>
        public static void DeleteAll()
        {
            values = new Dictionary<string, JsonElement>();
            Save();
        }
    }

    public static class Debug
    {
        public static readonly bool Verbose = Environment.GetEnvironmentVariable("UNITY_LOG") == "1";
        public static void Log(object message) { if (Verbose) Console.Error.WriteLine(message); }
    }

    public enum SystemLanguage { English, Russian, German, French, Spanish, Vietnamese, Unknown }

    public static class Application
    {
        public static int targetFrameRate = 60;
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        /// <summary>The links the game opened, newest last (nothing is opened here).</summary>
        public static readonly List<string> OpenedUrls = new List<string>();
        public static void OpenURL(string url) => OpenedUrls.Add(url);
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static Resolution currentResolution => new Resolution { width = width, height = height };
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        private static Camera mainCamera;

        /// <summary>An orthographic camera at the origin that shows orthographicSize units above and below.</summary>
        public static Camera main
        {
            get
            {
                if (!mainCamera) mainCamera = new GameObject("Main Camera").AddComponent<Camera>();
                return mainCamera;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = orthographicSize / (Screen.height / 2f);
            return new Vector3((p.x - Screen.width / 2f) * unit + transform.position.x, (p.y - Screen.height / 2f) * unit + transform.position.y, p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float unit = orthographicSize / (Screen.height / 2f);
            return new Vector3((p.x - transform.position.x) / unit + Screen.width / 2f, (p.y - transform.position.y) / unit + Screen.height / 2f, p.z);
        }
    }

    public static class Input
    {
        private static bool held, down, up;
        private static int changedFrame = -1;
        public static Vector3 mousePosition { get; private set; }

        /// <summary>The host's part: the mouse is at pos and its button is pressed or not; a change
        /// shows as GetMouseButtonDown/Up during the next frame.</summary>
        public static void SetMouse(Vector3 pos, bool pressed)
        {
            mousePosition = pos;
            down = pressed && !held;
            up = !pressed && held;
            held = pressed;
            changedFrame = Engine.frame + 1;
        }

        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && down && Engine.frame == changedFrame;
        public static bool GetMouseButtonUp(int button) => button == 0 && up && Engine.frame == changedFrame;
    }

    /// <summary>A real HTTP GET; error holds the failure, or stays null on success.</summary>
    public class WWW
    {
        private readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        private readonly Task<string> request;
        public WWW(string url) => request = client.GetStringAsync(url);
        public void Dispose() => client.Dispose();
        public bool isDone => request.IsCompleted;
        public string error => !request.IsCompleted ? null : request.IsCompletedSuccessfully ? null : request.Exception?.GetBaseException().Message ?? "cancelled";
        public string text => request.IsCompletedSuccessfully ? request.Result : "";
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var op = new AsyncOperation { scene = sceneBuildIndex };
            Engine.Load(op);
            return op;
        }
    }
}

namespace UnityEngine.Assertions
{
    /// <summary>Named by a using directive only.</summary>
    public static class Assert { }
}
