// Stand-in for Unity's assets, renderers and player services: Sprite, TextAsset, Renderer, SpriteRenderer,
// CanvasGroup, Resources (reads the Resources folder beside the program), Debug, Application, Screen and the
// device's location service (Input.location). What the device or player settings would give is settable by
// the host (the example, tests).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public class Renderer : Component
    {
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }

    public static class Resources
    {
        public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path, Type type)
        {
            string file = Path.Combine(Folder, path + (type == typeof(TextAsset) ? ".txt" : ".png"));
            if (!loaded.TryGetValue(file, out Object asset) && File.Exists(file))
                loaded[file] = asset = type == typeof(TextAsset) ? new TextAsset(File.ReadAllText(file)) : new Sprite(Path.GetFileNameWithoutExtension(file));
            return asset;
        }

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        public static T[] LoadAll<T>(string path) where T : Object
        {
            var all = new List<T>();
            string dir = Path.Combine(Folder, path);
            if (Directory.Exists(dir))
                foreach (string f in Directory.GetFiles(dir))
                    if (Load(Path.Combine(path, Path.GetFileNameWithoutExtension(f)), typeof(T)) is T t) all.Add(t);
            return all.ToArray();
        }

        public static void UnloadUnusedAssets() => loaded.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }
    public enum SystemLanguage { English, Japanese, French }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static SystemLanguage systemLanguage = SystemLanguage.Japanese;
        static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "planisphere");
        public static string persistentDataPath { get => Directory.CreateDirectory(dataPath).FullName; set => dataPath = value; }
        public static string productName => "Planisphere";
        public static string version => "1.0";
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
        public static Rect safeArea => new Rect(0, 0, width, height);
    }

    public enum LocationServiceStatus { Stopped, Running, Failed }

    public struct LocationInfo
    {
        public float latitude, longitude;
        public double timestamp;
    }

    public class LocationService
    {
        public bool isEnabledByUser { get; set; }
        public LocationServiceStatus status { get; private set; }
        public LocationInfo lastData { get; private set; }
        public void Start() => status = isEnabledByUser ? LocationServiceStatus.Running : LocationServiceStatus.Failed;
        public void Stop() => status = LocationServiceStatus.Stopped;
        public void SetFix(float lat, float lon) => lastData = new LocationInfo { latitude = lat, longitude = lon, timestamp = lastData.timestamp + 1 };
    }

    public static class Input
    {
        public static LocationService location = new LocationService();
    }
}
