/*
 * Gives tests control of the scene and ways to read it. Start resets the engine and the shared
 * planets.planetary_day, sets the platform, language, screen size, data folder and GPS, can write
 * a prefs file, then loads the scene and runs one frame. Run, Open, Resume and Put then advance
 * frames, while readers turn sprite names, angles and the saved prefs into strings and numbers to
 * compare. All of this is static shared state, which is why tests run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The host's part for the tests: a fresh start of the scene, and ways to read what it shows.
static class App
{
    /// <summary>
    /// Set by each Start and read by PrefsFile and Saved.
    /// </summary>
    public static string Dir;

    public static void Start(bool phone = false, SystemLanguage lang = SystemLanguage.Japanese, bool gps = false,
        string dir = null, string prefs = null)
    {
        Engine.Reset();
        // Cleared so a table built by an earlier test does not carry over.
        planets.planetary_day = null;
        Application.platform = phone ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
        Application.systemLanguage = lang;
        Screen.width = 1920;
        Screen.height = 1080;
        // A new temp folder unless one is passed in, so passing an earlier Dir keeps its saved
        // prefs.
        Application.persistentDataPath = Dir = dir ?? Directory.CreateTempSubdirectory("plani").FullName;
        // Written before MainScene.Load, so the scene finds it when it loads.
        if (prefs != null) File.WriteAllText(PrefsFile, prefs);
        Input.location = new LocationService { isEnabledByUser = gps };
        MainScene.Load();
        Engine.Frame();
    }

    public static string PrefsFile => Path.Combine(Dir, "plani_prefs.json");
    public static string Saved(string key) => JsonMapper.ToObject(File.ReadAllText(PrefsFile))[key].ToString();

    public static void Run(int frames)
    {
        for (int i = 0; i < frames; i++) Engine.Frame();
    }

    public static void Open(string poster)
    {
        MainScene.Open(poster);
        Engine.Frame();
    }

    // The system language changed while the app was in the background.
    public static void Resume(SystemLanguage lang)
    {
        Engine.Pause(true);
        Application.systemLanguage = lang;
        Engine.Pause(false);
        Engine.Frame();
    }

    public static T Get<T>(string name) where T : class => GameObject.Find(name).GetComponent<T>();
    public static Transform T(string name) => GameObject.Find(name).transform;
    public static clockmaster Clock => Get<clockmaster>("clockdisp");
    public static starplate Plate => Get<starplate>("starplate");
    public static SystemMaster Sys => Get<SystemMaster>("SystemMaster");

    // The clock follows real time at an offset that shows t; a minute passes as the clock sees it.
    public static void Put(DateTime t)
    {
        clockmaster c = Clock;
        // The offset from now, so the clock shows t while still advancing with real time.
        c.diff_time = t - DateTime.Now;
        c.date_current = c.date_current.AddMinutes(-1);
        Run(12);
    }

    /// <summary>
    /// Uses a SpriteRenderer's sprite if there is one, else the UI Image's.
    /// </summary>
    public static string Spr(string name) =>
        GameObject.Find(name).GetComponent<SpriteRenderer>()?.sprite.name ?? Get<Image>(name).sprite.name;

    // The clock's digit slots yyyy..n, 'n' for a blank one.
    public static string Digits => string.Concat("yyyy yyy yy y mm m dd d hh h nn n".Split(' ').Select(n => Spr(n)[5]));
    /// <summary>
    /// Pads to widths 4, 2, 2 and 2, with the minute zero-padded and spaces as 'n': 2018-03-05
    /// 09:07 gives "2018n3n5n907".
    /// </summary>
    public static string Show(DateTime t) => $"{t.Year,4}{t.Month,2}{t.Day,2}{t.Hour,2}{t.Minute:00}".Replace(' ', 'n');

    // The cover's place, e.g. "n35 e137" ('n' for a blank digit).
    public static string Place
    {
        get
        {
            string[] s = "lat_info lat_num2 lat_num1 long_info long_num3 long_num2 long_num1".Split(' ').Select(Spr).ToArray();
            // Info sprites give their fifth character, digit sprites their sixth.
            return $"{s[0][4]}{s[1][5]}{s[2][5]} {s[3][4]}{s[4][5]}{s[5][5]}{s[6][5]}";
        }
    }

    public static float Z(string name) => T(name).eulerAngles.z;
    public static float LZ(string name) => T(name).localEulerAngles.z;
    /// <summary>
    /// Maps any angle into [0, 360): -30 gives 330.
    /// </summary>
    public static float Deg(float d) => (d % 360 + 360) % 360;

    /// <summary>
    /// Finds an instance method by name, public or not.
    /// </summary>
    public static object Call(object o, string method, params object[] args) =>
        o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(o, args);

    public static float Roll(DateTime t, string mode = null) => (float)Call(Plate, "getRollTime", t, mode);

    // A body's angle for a table day: 90 - RA.
    public static float BodyZ(string day, string body)
    {
        string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "2018-28.txt"));
        int i = Array.IndexOf(lines, "UTC: " + day);
        // Takes the body's line among the seven after the day's header and parses six characters
        // from offset 21.
        return Deg(90 - float.Parse(lines.Skip(i + 1).Take(7).First(l => l.StartsWith(body)).Substring(21, 6)));
    }

    /// <summary>
    /// Builds the four prefs keys as JSON strings, ready for Start's prefs argument.
    /// </summary>
    public static string Prefs(string lat, string lon, string planet, string gio) =>
        $"{{\"plani_gio_lat\":\"{lat}\",\"plani_gio_long\":\"{lon}\",\"plani_planet_state\":\"{planet}\",\"plani_gio_state\":\"{gio}\"}}";
}
