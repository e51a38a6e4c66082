/*
 * Tests the app's rules at their boundaries: latitude bands, dial roll angles, the planetary-day
 * rollover, the limits of the planet table, clock digit padding, cover zoom and drag limits,
 * stepper button states, and saved prefs. Each test first calls Start, which rebuilds the app,
 * then reaches its components by object name and asserts on the state it finds. Start's phone,
 * prefs and dir arguments change how that startup behaves.
 */
using System;
using System.Linq;
using TouchScript.Gestures.TransformGestures;
using UnityEngine;
using Xunit;
using static App;

// The rules the app's features rest on, each at its edges.
public class RuleTests
{
    [Fact]
    public void LatitudeBands_MeetAtTheHalves()
    {
        Start();
        var pc = Get<plate_cover>("plate_cover");
        // Each latitude maps to the band at or above it, with the step at the .5 mark. For
        // example, 27.45 gives 25 and 27.5 gives 30. Anything below 27.5, including negatives,
        // gives 25, and anything from 42.5 up gives 45.
        float[] lat = { -35, 0, 27.45f, 27.5f, 32.45f, 32.5f, 37.45f, 37.5f, 42.45f, 42.5f, 45, 89 };
        Assert.Equal(new[] { 25, 25, 25, 30, 30, 35, 35, 40, 40, 45, 45, 45 }, lat.Select(pc.targetLatCheck));
    }

    /// <summary>
    /// The expected angle is built from the date and the hour. On 31 January at 0h, 30 of 31 days
    /// have passed, so the angle is 30 × 30.5 / 31. Each hour then adds 15 degrees, so 6h adds 90
    /// and 12h adds 180. In "DAY" mode the result is 360 minus the date part. In "TIME" mode it is
    /// the hour part alone.
    /// </summary>
    [Theory]
    [InlineData(2027, 1, 31, 0, null, 30 * 30.5 / 31)]
    [InlineData(2027, 2, 1, 0, null, 30.5)]
    [InlineData(2027, 2, 28, 0, null, 30.5 + 27 * 27.6 / 28)]
    [InlineData(2028, 2, 29, 6, null, 57.614 + 90)]
    [InlineData(2028, 3, 1, 0, null, 58.342)]
    [InlineData(2026, 12, 31, 12, null, 329.445 + 30 * 30.555 / 31 + 180)]
    [InlineData(2026, 12, 31, 12, "DAY", 360 - 329.445 - 30 * 30.555 / 31)]
    [InlineData(2027, 1, 1, 18, "TIME", 270)]
    public void RollTime_AcrossMonthEndsAndLeapDay(int y, int m, int d, int h, string mode, double deg)
    {
        Start();
        Assert.Equal(deg, Roll(new DateTime(y, m, d, h, 0, 0), mode), 2);
    }

    [Fact]
    public void PlanetaryDay_RollsOverAt0900()
    {
        Start();
        var pl = Get<planets>("planets");
        // One minute before 09:00 still counts as the previous planetary day.
        Assert.Equal("2027-01-14", Call(pl, "planetaryDayCal", new DateTime(2027, 1, 15, 8, 59, 0)));
        Assert.Equal("2027-01-15", Call(pl, "planetaryDayCal", new DateTime(2027, 1, 15, 9, 0, 0)));
    }

    [Fact]
    public void Planets_OutsideTheTable_ClampOnADesktop_StayOnAPhone()
    {
        Start();
        var pl = Get<planets>("planets");
        // On a desktop, a date past the table clamps to its last day, 2027-02-28. A date on the
        // first day, 2026-12-01, is kept as it is.
        pl.planetaryPosition(new DateTime(2030, 1, 1, 12, 0, 0));
        Assert.Equal("2027-02-28", planets.planetary_day);
        Assert.Equal(BodyZ("2027-02-28", "JUP"), LZ("JUP"), 2);
        pl.planetaryPosition(new DateTime(2026, 12, 1, 8, 0, 0));
        Assert.Equal("2026-12-01", planets.planetary_day);
        Assert.Equal(BodyZ("2026-12-01", "JUP"), LZ("JUP"), 2);

        // On a phone, an out-of-range date sets the "none" marker and leaves the previous
        // positions in place.
        Start(phone: true);
        pl = Get<planets>("planets");
        pl.planetaryPosition(new DateTime(2027, 1, 15, 12, 0, 0));
        Assert.Equal(BodyZ("2027-01-15", "VEN"), LZ("VEN"), 2);
        pl.planetaryPosition(new DateTime(2030, 1, 1, 12, 0, 0));
        Assert.Equal("planetary data none!", planets.planetary_day);
        Assert.Equal(BodyZ("2027-01-15", "VEN"), LZ("VEN"), 2);
    }

    /// <summary>
    /// The year takes four characters and month, day and hour take two each, padded on the left
    /// with 'n'. Minutes are padded with '0' instead, so 4 becomes "04".
    /// </summary>
    [Theory]
    [InlineData(987, 3, 5, 7, 4, "n987n3n5n704")]
    [InlineData(42, 10, 9, 0, 0, "nn4210n9n000")]
    [InlineData(7, 12, 31, 23, 59, "nnn712312359")]
    [InlineData(2027, 11, 25, 10, 30, "202711251030")]
    public void ClockDigits_PadShortFields(int y, int mo, int d, int h, int mi, string digits)
    {
        Start();
        Call(Clock, "changeDisp", new DateTime(y, mo, d, h, mi, 0));
        Assert.Equal(digits, Digits);
    }

    [Fact]
    public void Cover_ScaleAndTravelLimits_GrowWithZoom()
    {
        Start();
        Transform cover = T("plate_cover");
        var g = Get<TransformGesture>("plate_cover");
        // This is the horizontal drag limit at scale 1, from a 16:9 screen against a span of 5.
        float x0 = 5 * 1920f / 1080 - 5;
        // Pinching clamps the scale between a floor of .28 and a ceiling of 1.
        g.pinch(.5f);
        Assert.Equal(.28f, cover.localScale.x, 3);
        g.pinch(10);
        Assert.Equal(1, cover.localScale.x, 3);
        g.release();
        Plate.zoomReset();
        g.drag(0, 3);
        Assert.Equal(0, cover.position.y, 3);
        g.release();

        // After a 2× pinch, each drag limit widens by 1.6.
        g.pinch(2);
        g.release();
        g.drag(10, 0);
        Assert.Equal(x0 + 1.6f, cover.position.x, 3);
        g.drag(0, 10);
        Assert.Equal(1.6f, cover.position.y, 3);
        g.drag(-30, 0);
        Assert.Equal(-x0 - 1.6f, cover.position.x, 3);
        g.release();

        // The low-latitude art has a smaller default scale.
        Sys.changeAreaList("manual", 25, 137);
        Plate.zoomReset();
        g.pinch(.5f);
        Assert.Equal(.2545f, cover.localScale.x, 3);
    }

    [Fact]
    public void Stepper_DisablesButtonsAtTheTableEdges_StopsAHeldButton()
    {
        Start();
        Transform st = T("stepper");
        // One '1' or '0' per button, in the order listed. A button counts as on only if it is
        // interactable and fully opaque.
        string On() => string.Concat("year_up year_dw month_up month_dw day_up day_dw hour_up hour_dw min_up min_dw".Split(' ')
            .Select(b => st.Find("btn_" + b).GetComponent<CanvasGroup>()).Select(c => c.interactable && c.alpha == 1 ? '1' : '0'));
        // On the last table day the up buttons switch off, and only the minute buttons stay on.
        Put(new DateTime(2027, 2, 28, 23, 30, 0));
        Assert.Equal("0001010111", On());
        Put(new DateTime(2026, 12, 1, 0, 30, 0));
        Assert.Equal("0010101011", On());

        Put(new DateTime(2027, 2, 27, 12, 0, 0));
        // Holding day_up from the 27th stops at the table's end, the 28th, and the roll ends.
        Get<digit_stepper>("stepper").stepBtnDw("day_up");
        Run(6);
        Assert.Equal(Show(new DateTime(2027, 2, 28, 12, 0, 0)), Digits);
        Assert.False(Plate.isRolling);
    }

    [Fact]
    public void Prefs_ReloadedOnTheNextStart_SavedWhole()
    {
        // Planet state "off" means no SUN object is created.
        Start(prefs: Prefs("40", "-3", "off", "on"));
        Assert.Equal("plate_cover_n40", Spr("cover_spr"));
        Assert.Equal("n40 wnn3", Place);
        Assert.Null(GameObject.Find("SUN"));
        Sys.changeAreaList("manual", 30, -3);
        // Restarting in the same directory reloads what was saved, including all four keys.
        Start(dir: Dir);
        Assert.Equal(new[] { "30", "-3", "off", "on" },
            new[] { "plani_gio_lat", "plani_gio_long", "plani_planet_state", "plani_gio_state" }.Select(k => SystemMaster.prefsArgs[k]));
        Assert.Equal("plate_cover_n30", Spr("cover_spr"));
    }
}
