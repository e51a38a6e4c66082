using System.Collections.Generic;
using System.IO;
using UnityEngine;
using LitJson;

public class SystemMaster : MonoBehaviour
{
    public static bool isMobile = false;
    public static string appLang = "ja";
    public static Dictionary<string, string> prefsArgs;

    public string deviceRotation_str = "landscape";
    public Vector2 screenLimitRateSize;

    private starplate starplate;
    private plate_cover plate_cover;
    private planets planets;
    private GioService GioService;

    private string prefsPath;
    private int screen_w, screen_h;

    void Awake()
    {
        isMobile = (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer);
        appLang = getLang();

        // Prefs are read here, before any other script looks at them.
        prefsPath = Path.Combine(Application.persistentDataPath, "plani_prefs.json");
        if (File.Exists(prefsPath))
        {
            prefsArgs = JsonMapper.ToObject<Dictionary<string, string>>(File.ReadAllText(prefsPath));
        }
        else
        {
            // 初回起動 (経度は星図の子午線 137)
            prefsArgs = new Dictionary<string, string>();
            prefsArgs.Add("plani_gio_lat", "35");
            prefsArgs.Add("plani_gio_long", "137");
            prefsArgs.Add("plani_planet_state", "on");
            prefsArgs.Add("plani_gio_state", "off");
        }
        // English fixes the latitude at 35, also for the scripts that read the prefs.
        if (appLang == "en") prefsArgs["plani_gio_lat"] = "35";
        Debug.Log("▼prefs " + JsonMapper.ToJson(prefsArgs));

        chkScreen();

        starplate = GameObject.Find("starplate").GetComponent<starplate>();
        plate_cover = GameObject.Find("plate_cover").GetComponent<plate_cover>();
        planets = GameObject.Find("planets").GetComponent<planets>();
        GioService = GetComponent<GioService>();
    }

    void Start()
    {
        // The saved place first; a running location service moves it on each fix.
        setLocate(int.Parse(prefsArgs["plani_gio_lat"]), int.Parse(prefsArgs["plani_gio_long"]));

        if (prefsArgs["plani_gio_state"] == "on" && GioService.gio_standby)
            GioService.startGio();
    }

    void Update()
    {
        // 画面回転
        if (screen_w != Screen.width || screen_h != Screen.height)
        {
            chkScreen();
            Debug.Log("▽rotation " + deviceRotation_str);

            if (GameObject.Find("poster_setting"))
                GameObject.Find("poster_setting").GetComponent<poster_setting>().changeLotatePos(deviceRotation_str);
            if (GameObject.Find("poster_close"))
                GameObject.Find("poster_close").GetComponent<poster_close>().changeLotatePos(deviceRotation_str);
            if (GameObject.Find("poster_sitelink"))
                GameObject.Find("poster_sitelink").GetComponent<poster_sitelink>().changeLotatePos(deviceRotation_str);
            if (GameObject.Find("poster_app"))
                GameObject.Find("poster_app").GetComponent<poster_image>().changeLotatePos(deviceRotation_str);
            if (GameObject.Find("poster_use"))
                GameObject.Find("poster_use").GetComponent<poster_image>().changeLotatePos(deviceRotation_str);

            plate_cover.chkPlatePos();
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // On resume the style follows a changed system language.
        if (!pauseStatus && appLang != getLang())
        {
            appLang = getLang();
            Debug.Log("▽changeLang " + appLang);

            starplate.changeLangageStyle(appLang);
            GameObject.Find("clockdisp").GetComponent<clockmaster>().changeLangageStyle(appLang);
            if (GameObject.Find("poster_setting"))
                GameObject.Find("poster_setting").GetComponent<poster_setting>().changeLangageStyle(appLang);
        }
    }

    string getLang()
    {
        return (Application.systemLanguage == SystemLanguage.Japanese) ? "ja" : "en";
    }

    // The cover's travel at the default zoom: half the view (camera half-height 5) less half
    // its shorter side, so the round cover slides only along the longer side.
    void chkScreen()
    {
        screen_w = Screen.width;
        screen_h = Screen.height;
        deviceRotation_str = (screen_h > screen_w) ? "portlate" : "landscape";

        float halfH = 5f;
        float halfW = 5f * screen_w / screen_h;
        float half = System.Math.Min(halfW, halfH);
        screenLimitRateSize = new Vector2(halfW - half, halfH - half);
    }

    //場所の変更 (英語版は北緯35度)
    void setLocate(float LAT, float LON)
    {
        if (appLang == "en") LAT = 35;
        starplate.upDateLocate(LAT, LON);
    }

    //惑星表示
    public void changeProper(string STATE)
    {
        planets.stateAct(STATE == "on");
    }

    //手動の場所
    public void changeAreaList(string MODE, int LAT, int LON)
    {
        Debug.Log("▽changeAreaList " + MODE + " " + LAT + " " + LON);
        prefsChange("plani_gio_lat", LAT.ToString(), false);
        prefsChange("plani_gio_long", LON.ToString(), true);
        setLocate(LAT, LON);
    }

    public void changeGioService(string STATE, int LAT, int LON)
    {
        Debug.Log("▽changeGioService " + STATE);
        prefsChange("plani_gio_state", STATE, true);

        if (STATE == "on")
        {
            GioService.startGio();
        }
        else
        {
            GioService.stopGio();
            changeAreaList("manual", LAT, LON);
        }
    }

    //位置情報の更新
    public void upDateGioData(float LAT, float LON)
    {
        Debug.Log("▽upDateGioData " + LAT + " " + LON);
        setLocate(LAT, LON);

        prefsChange("plani_gio_lat", ((int)System.Math.Round(LAT, System.MidpointRounding.AwayFromZero)).ToString(), false);
        prefsChange("plani_gio_long", ((int)System.Math.Round(LON, System.MidpointRounding.AwayFromZero)).ToString(), true);
    }

    public void prefsChange(string KEY, string VALUE, bool SAVE)
    {
        prefsArgs[KEY] = VALUE;
        if (SAVE) callSavePrefs();
    }

    public void callSavePrefs()
    {
        File.WriteAllText(prefsPath, JsonMapper.ToJson(prefsArgs));
        Debug.Log("▽savePrefs");
    }
}
