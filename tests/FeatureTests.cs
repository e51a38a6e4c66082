using System;
using System.Globalization;
using System.IO;
using System.Linq;
using TouchScript.Gestures;
using TouchScript.Gestures.TransformGestures;
using UIWidgets;
using AirFishLab.ScrollingList;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static App;

// One test for each thing the app does, driven through the scene as the start loads it.
public class FeatureTests
{
    static readonly DateTime Noon = new DateTime(2027, 1, 15, 12, 0, 0);

    [Fact]
    public void StartUp_OnADesktop()
    {
        Start();
        Assert.Empty(Engine.Errors);
        Assert.Equal(new[] { "35", "137", "on", "off" },
            new[] { "plani_gio_lat", "plani_gio_long", "plani_planet_state", "plani_gio_state" }.Select(k => SystemMaster.prefsArgs[k]));
        clockmaster c = Clock;
        Assert.Equal(new DateTime(2026, 12, 1), c.Limit_past);
        Assert.Equal(new DateTime(2027, 2, 28, 23, 59, 59), c.Limit_future);
        DateTime t = c.date_app;
        Assert.InRange((DateTime.Now - t).TotalSeconds, 0, 5);
        Assert.Equal(Show(t), Digits);
        Assert.Equal(Deg(Roll(t)), Z("plate_main"), 2);
        Assert.Equal(Deg(Roll(t, "DAY")), LZ("spr_markerDate"), 2);
        Assert.Equal(Deg(Roll(t, "TIME")), LZ("spr_markerTime"), 2);
        string day = t.AddHours(-9).ToString("yyyy-MM-dd");
        day = string.CompareOrdinal(day, "2026-12-01") < 0 ? "2026-12-01" : string.CompareOrdinal(day, "2027-02-28") > 0 ? "2027-02-28" : day;
        Assert.Equal(day, planets.planetary_day);
        Assert.Equal(BodyZ(day, "MAR"), LZ("MAR"), 2);
        Assert.Equal("plate_cover_n35", Spr("cover_spr"));
        Assert.Equal("n35 e137", Place);
        Assert.Equal(0, LZ("starfield"), 3);
        Assert.NotNull(GameObject.Find("stepper"));

        // A device whose locale writes decimals with a comma reads the table alike.
        float mars = BodyZ(day, "MAR");
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("") { NumberFormat = { NumberDecimalSeparator = ",", NumberGroupSeparator = "." } };
        try { Start(); }
        finally { CultureInfo.CurrentCulture = culture; }
        Assert.Equal(mars, LZ("MAR"), 2);
    }

    [Fact]
    public void StartUp_OnAPhoneInEnglish()
    {
        Start(phone: true, lang: SystemLanguage.French, prefs: Prefs("26", "-75", "on", "off"));
        Assert.Empty(Engine.Errors);
        Assert.Null(GameObject.Find("stepper"));
        Assert.Equal(.215f, T("clockdisp").localScale.x, 3);
        Assert.Equal(-140, T("dispHN").localPosition.y, 3);
        Assert.EndsWith("_E", Spr("y"));
        Assert.Equal("clockE_m" + Clock.date_app.Month, Spr("disp_month"));
        Assert.Equal(0, Get<Image>("mm").color.a);
        // English fixes the latitude at 35; the stored longitude is kept.
        Assert.Equal(35, Plate.data_lat);
        Assert.Equal("n35 wn75", Place);
        Assert.Equal("plate_cover_n35_E", Spr("cover_spr"));
        Assert.Equal("plate_main_star_137_E", Spr("star_spr"));
        Assert.Equal("SUN_E", Spr("SUN_spr"));
        Assert.Equal(Deg(-75 - 137), LZ("starfield"), 3);
        Assert.Equal(0, Get<SpriteRenderer>("lat_num1").color.b);
        Assert.Equal(.6f, Get<SpriteRenderer>("long_num1").color.b, 3);
    }

    [Fact]
    public void LiveClock_RedrawsEachMinute_OnlyMarkersWhenNotFollowing()
    {
        Start();
        Put(Noon);
        clockmaster c = Clock;
        c.diff_time = Noon.AddHours(2) - DateTime.Now;
        c.date_current = c.date_current.AddMinutes(-1);
        Engine.Frame();
        Assert.Equal(Show(Noon.AddHours(2)), Digits);
        Assert.NotEqual(Deg(Roll(Noon.AddHours(2))), Z("plate_main"), 1);
        Run(6);
        Assert.Equal(Deg(Roll(Noon.AddHours(2))), Z("plate_main"), 1);

        Plate.clockState(false);
        float plate = Z("plate_main");
        c.date_app = Noon.AddDays(3);
        c.date_current = c.date_current.AddMinutes(-1);
        Run(3);
        Assert.Equal(Show(Noon.AddHours(2)), Digits);
        Assert.Equal(plate, Z("plate_main"), 3);
        Assert.Equal(Deg(Roll(Noon.AddDays(3), "DAY")), LZ("spr_markerDate"), 2);
    }

    [Fact]
    public void Stepper_StepsRepeatsWhileHeld_RefusesPastTheTable_StarGoesBack()
    {
        Start();
        Put(Noon);
        digit_stepper st = Get<digit_stepper>("stepper");
        st.stepBtnDw("day_up");
        Assert.False(Plate.clock_flag);
        Assert.Equal(Show(Noon.AddDays(1)), Digits);
        Assert.Equal("2027-01-16", planets.planetary_day);
        Assert.Equal(Deg(Roll(Noon.AddDays(1), "DAY")), LZ("spr_markerDate"), 2);
        Run(2);
        Assert.Equal(Show(Noon.AddDays(2)), Digits);
        st.stepBtnUp();
        Run(3);
        Assert.False(Plate.isRolling);
        Assert.Equal(Show(Noon.AddDays(2)), Digits);
        Assert.Equal(Deg(Roll(Noon.AddDays(2))), Z("plate_main"), 1);

        Get<digit_star>("disp_star").starBtnDw();
        Assert.True(Plate.clock_flag);
        Assert.Equal(1, Get<Image>("disp_star").color.a);
        Assert.Equal(Show(Clock.date_current), Digits);
        Run(12);

        DateTime last = new DateTime(2027, 2, 28, 12, 0, 0);
        Put(last);
        st.stepBtnDw("day_up");
        st.stepBtnUp();
        Assert.Equal(Show(last), Digits);
        Assert.False(T("stepper").Find("btn_day_up").GetComponent<CanvasGroup>().interactable);
    }

    [Fact]
    public void TurnPlate_MovesTimeWithinTheDay_TapResetsZoom()
    {
        Start();
        DateTime late = new DateTime(2027, 1, 15, 23, 50, 0);
        Put(late);
        var g = Get<PinnedTransformGesture>("plate_main");
        g.turn(-2);
        Assert.False(Plate.clock_flag);
        Assert.Equal(Show(late.AddMinutes(-8)), Digits);
        g.turn(5);
        Assert.Equal(Show(new DateTime(2027, 1, 15, 0, 2, 0)), Digits);
        Assert.Equal("2027-01-14", planets.planetary_day);
        g.release();
        Clock.date_current = Clock.date_current.AddMinutes(-1);
        Run(2);
        Assert.Equal(Show(new DateTime(2027, 1, 15, 0, 2, 0)), Digits);

        Plate.zoomNightTime();
        Get<TapGesture>("plate_main").tap();
        Assert.Equal(Vector3.zero, T("plate_cover").position);
        Assert.Equal(.28f, T("plate_cover").localScale.x, 3);

        Start(phone: true);
        string shown = Digits;
        Get<PinnedTransformGesture>("plate_main").turn(5);
        Assert.Equal(0, Get<CanvasGroup>("dispHN").alpha);
        Assert.Equal(shown, Digits);
    }

    [Fact]
    public void Cover_DragClamped_TapAndNightTimeZoom_ClampedAfterRotation()
    {
        Start();
        Transform cover = T("plate_cover"), main = T("plate_main");
        var g = Get<TransformGesture>("plate_cover");
        g.drag(10, 0);
        g.release();
        Assert.Equal(5 * 1920f / 1080 - 5, cover.position.x, 3);
        Assert.Equal(cover.position, main.position);

        Get<TapGesture>("plate_cover").tap();
        Assert.Equal(new Vector3(0, 1.7f, 0), cover.position);
        Assert.Equal(.5f, main.localScale.x, 3);
        Assert.Equal(cover.position, main.position);
        Get<TapGesture>("plate_cover").tap();
        Assert.Equal(Vector3.zero, main.position);
        Assert.Equal(.28f, cover.localScale.x, 3);
        Plate.zoomNightTime();
        Assert.Equal(new Vector3(-2.6f, -2.1f, 0), main.position);
        Assert.Equal(.5f, main.localScale.x, 3);
        Plate.zoomNightTime();
        Assert.Equal(Vector3.zero, cover.position);

        g.drag(10, 0);
        g.release();
        Screen.width = 1080;
        Screen.height = 1920;
        Engine.Frame();
        Assert.Equal(0, cover.position.x, 3);
        Assert.Equal(0, main.position.x, 3);
    }

    static readonly string[] Bodies = { "SUN", "MOO", "MER", "VEN", "MAR", "JUP", "SAT" };

    [Fact]
    public void PlanetSwitch_HidesPlanets_SavedAndKept()
    {
        Start();
        Open("poster_setting");
        Get<Switch>("Switch_proper").click();
        Assert.All(Bodies, b => Assert.Null(GameObject.Find(b)));
        Assert.Equal("off", Saved("plani_planet_state"));

        Start(dir: Dir);
        Assert.All(Bodies, b => Assert.Null(GameObject.Find(b)));
        Open("poster_setting");
        Assert.False(Get<Switch>("Switch_proper").IsOn);
    }

    [Fact]
    public void PlaceByHand_TogglesWheelsAndList_MoveTheChartAndSave()
    {
        Start();
        Open("poster_setting");
        Get<Toggle>("Toggle_25").click();
        Assert.Equal("plate_cover_n25", Spr("cover_spr"));
        Assert.Equal("n25 e137", Place);
        Assert.Equal("25", Saved("plani_gio_lat"));
        Get<DateScroller>("DateScroller_Lat").scroll(10);
        Assert.Equal("plate_cover_n45", Spr("cover_spr"));
        Assert.Equal("45", Saved("plani_gio_lat"));

        var list = Get<CircularScrollingList>("CSL_LONG_List");
        list.scroll(3);
        Assert.Equal("n45 e140", Place);
        Assert.Equal(3, LZ("starfield"), 3);
        Assert.Equal("140", Saved("plani_gio_long"));
        Get<DateScroller>("DateScroller_Long").scroll(-10);
        Assert.Equal(Deg(-10), LZ("starfield"), 3);
        Assert.Equal("127", Saved("plani_gio_long"));

        // A west longitude from the list.
        list.scroll(-300);
        Assert.Equal("n45 w160", Place);
        Assert.Equal("-160", Saved("plani_gio_long"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LocationService_MovesTheChart_LocksPickers_FollowsAvailability()
    {
        Start(gps: true);
        Open("poster_setting");
        var sw = Get<Switch>("Switch_location");
        sw.click();
        Assert.Equal("on", Saved("plani_gio_state"));
        Assert.False(Get<CanvasGroup>("select_LAT_obj").interactable);
        Assert.False(Get<CanvasGroup>("select_LONG_obj").interactable);
        Input.location.SetFix(43.2f, 141.4f);
        Engine.Frame();
        Assert.Equal("plate_cover_n45", Spr("cover_spr"));
        Assert.Equal("n45 e141", Place);
        Assert.Equal(4, LZ("starfield"), 3);
        Assert.Equal("43", Saved("plani_gio_lat"));
        Get<Toggle>("Toggle_25").click();
        Assert.Equal("plate_cover_n45", Spr("cover_spr"));

        sw.click();
        Assert.Equal(LocationServiceStatus.Stopped, Input.location.status);
        Assert.Equal("n35 e137", Place);
        Assert.True(Get<CanvasGroup>("select_LAT_obj").interactable);
        Assert.Equal("off", Saved("plani_gio_state"));

        Input.location.isEnabledByUser = false;
        Engine.Frame();
        Assert.False(Get<CanvasGroup>("Switch_location").interactable);

        Start(phone: true, gps: true, prefs: Prefs("43", "141", "on", "on"));
        Assert.Equal("n45 e141", Place);
        Assert.Equal(.6f, Get<SpriteRenderer>("lat_num1").color.b, 3);
        Input.location.SetFix(26f, 128f);
        Engine.Frame();
        Assert.Equal("n25 e128", Place);
        Assert.Equal(0, Get<SpriteRenderer>("lat_num1").color.b);
    }

    [Fact]
    public void Language_SwitchedOnResume_EnglishFixes35_JapaneseTakesTheService()
    {
        Start(gps: true, prefs: Prefs("26", "137", "on", "on"));
        Input.location.SetFix(43f, 141f);
        Engine.Frame();
        Open("poster_setting");
        Resume(SystemLanguage.English);
        Assert.Empty(Engine.Errors);
        Assert.Equal("plate_cover_n35_E", Spr("cover_spr"));
        Assert.Equal("n35 e141", Place);
        Assert.EndsWith("_E", Spr("lat_num1"));
        Assert.EndsWith("_E", Spr("nn"));
        Assert.Equal("plate_main_star_137_E", Spr("star_spr"));
        Assert.Equal("MOO_E", Spr("MOO_spr"));
        Assert.Equal("N", Get<Text>("Text_Scroller_Lat").text);
        Assert.Equal("set_auto_E", Spr("set_auto"));
        Open("poster_app");
        Assert.Equal("poster_app_E", Spr("poster_app"));

        Resume(SystemLanguage.Japanese);
        Assert.Equal(43, Plate.data_lat);
        Assert.Equal("plate_cover_n45", Spr("cover_spr"));
        Assert.Equal("n45 e141", Place);
        Assert.Equal("plate_main_star_137", Spr("star_spr"));
        Assert.Equal("clock" + Clock.app_min / 10, Spr("nn"));
        Assert.Equal("北緯", Get<Text>("Text_Scroller_Lat").text);
    }

    [Fact]
    public void Posters_OpenPinchRotateLinkClose_SaveAndCloseAfterLongPause()
    {
        Start();
        foreach (string p in MainScene.Posters) Open(p);
        Assert.Equal(1, Get<CanvasGroup>("poster_close").alpha);
        Transform img = T("poster_app");
        var g = Get<TransformGesture>("poster_app");
        Assert.Equal(.4f, img.localScale.x, 3);
        g.pinch(2);
        g.pinch(2);
        Assert.Equal(.8f, img.localScale.x, 3);
        g.pinch(.1f);
        Assert.Equal(.8f, img.localScale.x, 3);
        g.release();

        Screen.width = 1080;
        Screen.height = 1920;
        Engine.Frame();
        Assert.Equal(.3f, img.localScale.x, 3);
        Assert.Equal(new Vector3(0, 120, 0), T("panels").localPosition);

        var was = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { Get<poster_sitelink>("poster_sitelink").linkBtnDw(); }
        finally { Console.SetOut(was); }
        Assert.Contains("http://www.starchart-info.example/study/astro/hayami.html", output.ToString());

        Assert.False(File.Exists(PrefsFile));
        Get<poster_close>("poster_close").closeBtnDw();
        Engine.Frame();
        Assert.All(MainScene.Posters.Append("poster_panel").Append("poster_close"), p => Assert.Null(GameObject.Find(p)));
        Assert.Equal("35", Saved("plani_gio_lat"));

        Open("poster_use");
        // The engine's resume call as the poster starts, before any pause.
        Engine.Pause(false);
        Engine.Pause(true);
        Engine.Pause(false);
        Engine.Frame();
        Assert.NotNull(GameObject.Find("poster_use"));
        Engine.Pause(true);
        typeof(poster_close).GetField("date_stamp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .SetValue(Get<poster_close>("poster_close"), DateTime.Now.AddMinutes(-31));
        Engine.Pause(false);
        Engine.Frame();
        Assert.Null(GameObject.Find("poster_use"));
    }

    [Fact]
    public void Resume_CancelsTouches_RedrawsTheClock()
    {
        Start(phone: true);
        Open("poster_app");
        Open("poster_use");
        var cover = Get<TransformGesture>("plate_cover");
        var main = Get<PinnedTransformGesture>("plate_main");
        var app = Get<TransformGesture>("poster_app");
        var use = Get<TransformGesture>("poster_use");
        cover.drag(.1f, 0);
        main.turn(1);
        app.pinch(1.1f);
        use.pinch(1.1f);
        Clock.date_app = Noon;
        Engine.Pause(true);
        Engine.Pause(false);
        Engine.Frame();
        Assert.Equal(Show(Noon), Digits);
        Assert.All(new TransformGestureBase[] { cover, main, app, use }, g => Assert.Empty(g.ActivePointers));
    }
}
