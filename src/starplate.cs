/*
 * Turns a date and time into rotations for a star plate and its markers, and forwards location,
 * zoom, clock and language changes to other scene objects. Awake looks up these objects by name,
 * so it must run before Start or any public method. A date reaches setRollPlate from Start,
 * flucMove or clockChangePlate; it moves the date and time marker sprites, places the planets, and
 * gives plate_main an angle from getRollTime. date_marker records the date and minute the markers
 * last showed, so markers turn only when these change.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class starplate : MonoBehaviour
{
    private SystemMaster SystemMaster;
    private plate_cover plate_cover;
    private plate_main plate_main;
    private planets planets;
    private clockmaster clockmaster;

    private digit_star digit_star;
    GameObject marker_time;  //マーカー
    GameObject marker_date;  //マーカー
    /// <summary>
    /// Start angle in degrees for each month, indexed by month minus one; getRollTime interpolates
    /// between a month's entry and the next month's entry.
    /// </summary>
    static float[] monthDeg_array = new float[12];
    private CanvasGroup dispHN_canvasGr;

    //変数の宣言
    public bool clock_flag = true;
    public DateTime date_marker;
    public bool isRolling = false;
    public bool continue_flg = false;
    public int continue_val = 0;
    public string continue_trg_str = "min";
    /// <summary>
    /// Holds which zoom is active, so calling the same zoom method twice returns to the default
    /// view.
    /// </summary>
    private string zoomMode = "normal";
    public float data_lat = 0;
    public float data_long = 0;
    
    //Awake
    void Awake()
    {
        SystemMaster = GameObject.Find("SystemMaster").GetComponent<SystemMaster>();
        plate_cover = GameObject.Find("plate_cover").GetComponent<plate_cover>();
        plate_main = GameObject.Find("plate_main").GetComponent<plate_main>();
        planets = GameObject.Find("planets").GetComponent<planets>();
        clockmaster = GameObject.Find("clockdisp").GetComponent<clockmaster>();
        dispHN_canvasGr = GameObject.Find("dispHN").GetComponent<CanvasGroup>();
        digit_star = GameObject.Find("disp_star").GetComponent<digit_star>();

        marker_time = GameObject.Find("spr_markerTime");  //マーカー
        marker_date = GameObject.Find("spr_markerDate");  //マーカー

        //月の軌道の角度・・・・・・・・・・・・・・・・・
        monthDeg_array[0] = 0f;
        monthDeg_array[1] = 30.5f;
        monthDeg_array[2] = 58.342f;
        monthDeg_array[3] = 88.885f;
        monthDeg_array[4] = 118.433f;
        monthDeg_array[5] = 148.973f;
        monthDeg_array[6] = 178.552f;
        monthDeg_array[7] = 209.072f;
        monthDeg_array[8] = 239.66f;
        monthDeg_array[9] = 269.272f;
        monthDeg_array[10] = 299.833f;
        monthDeg_array[11] = 329.445f;
    }

    // Start is called before the first frame update
    void Start()
    {
        // The first placement passes false as the clock flag to plate_main.
        DateTime getTime = clockmaster.date_app;
        setRollPlate(getTime, false);
    }

    //星図移動
    public void zoomNightTime()
    {
        // Selecting a zoom that is already active switches back to normal.
        if (zoomMode != "zoomNightTime")
        {
            zoomMode = "zoomNightTime";
            plate_cover.zoomNightTimePos();
        }
        else
        {
            zoomMode = "normal";
            plate_cover.zoomDef();
        }
    }

    //星図移動
    public void zoomNightSky()
    {
        if (zoomMode != "zoomNightSky")
        {
            zoomMode = "zoomNightSky";
            plate_cover.zoomNightSkyPos();
        }
        else
        {
            zoomMode = "normal";
            plate_cover.zoomDef();
        }
    }

    //星図移動
    public void zoomReset()
    {
        zoomMode = "normal";
        plate_cover.zoomDef();
    }


    //クロック用の処理
    public void clockState(bool STATE)
    {
        if (STATE)
        {
            clock_flag = true;

            // The dispHN canvas is shown or hidden only on mobile; elsewhere its alpha is left as
            // it is.
            if (SystemMaster.isMobile)
                dispHN_canvasGr.alpha = 1;
        }
        else
        {
            clock_flag = false;

            if (SystemMaster.isMobile)
                dispHN_canvasGr.alpha = 0;
        }

        digit_star.starState();
    }

    //場所の変更
    public void upDateLocate(float LAT, float LONG)
    {
        data_lat = LAT;
        data_long = LONG;
        plate_cover.changeLocateDisp(LAT, LONG);
        // plate_main gets only the longitude, while plate_cover gets both coordinates.
        plate_main.changLong(LONG);  //ロケーションエリアから
    }

    //すべての処理実行
    public void flucMove(string TRG, int VAL, bool CLOCKFLAG)
    {
        // While isRolling is true, further calls do nothing, and this method never clears the flag
        // itself.
        if (!isRolling)
        {
            isRolling = true;
            continue_trg_str = TRG;
            continue_val = VAL;

            // Only the "clock" trigger keeps the display in clock mode; any other trigger turns it
            // off before the time changes.
            if (TRG == "clock")
                clockState(true);
            else
                clockState(false);

            DateTime getDateTime = clockmaster.flucTime(TRG, VAL);
            setRollPlate(getDateTime, CLOCKFLAG); //回転開始
        }
    }

    public void clockChangePlate(DateTime DATETIME)
    {
        // In clock mode the whole plate turns; otherwise only the markers move and the plate keeps
        // its angle.
        if (clock_flag)
        {
            setRollPlate(DATETIME, true); //回転開始
        }
        else
        {
            MoveMarker(DATETIME);   //マーカー移動

            // スマホ版はローテしないので
            if (SystemMaster.isMobile)
                planets.planetaryPosition(DATETIME);
        }
    }


    //---------------------------------------
    //setRollPlate
    //---------------------------------------
    void setRollPlate(DateTime DATETIME, bool CLOCKFLAG)
    {
        // Markers are moved first, then the planets, then the plate rotation is set for the same
        // DATETIME.
        MoveMarker(DATETIME);   //マーカー移動

        planets.planetaryPosition(DATETIME);

        float rollTime = getRollTime(DATETIME);
        plate_main.setRoll(rollTime, CLOCKFLAG);
    }

    //---------------------------------------
    //MoveMarker
    //---------------------------------------
    void MoveMarker(DateTime DATETIME)
    {
        //クロックマスターを興味して現在時刻を取得するのはその場所に左右されない点で優れている。
        DateTime getClockTime = clockmaster.date_current;

        //メインプレートのマーカー
        if (date_marker.Date != DATETIME.Date)
        {
            //日付プレート
            Vector3 date_eul = marker_date.transform.localEulerAngles;
            date_eul.z = getRollTime(DATETIME, "DAY");
            marker_date.transform.localEulerAngles = date_eul;

            //日付データ更新
            date_marker = new DateTime(DATETIME.Year, DATETIME.Month, DATETIME.Day, date_marker.Hour, date_marker.Minute, 0);
        }

        //時間プレートのマーカー
        if (date_marker.Minute != getClockTime.Minute)
        {
            Vector3 time_eul = marker_time.transform.localEulerAngles;
            time_eul.z = getRollTime(getClockTime, "TIME"); //設定日時を元に廻す距離を取得
            marker_time.transform.localEulerAngles = time_eul;

            //時間データ更新
            date_marker = new DateTime(date_marker.Year, date_marker.Month, date_marker.Day, getClockTime.Hour, getClockTime.Minute, 0);
        }
    }



    //マーカーの配置・・・・・・・・・・・・・・・・・・・・・・・・・・・・・・
    public void RePlaceMarker(string STR)
    {
        //Triangle
        var Triangle_time = marker_time.transform.Find("Triangle");
        var Triangle_date = marker_date.transform.Find("Triangle");
        var Square = marker_date.transform.Find("Square");

        // Only "30" and "35" have layouts; any other string leaves the markers unchanged.
        switch (STR)
        {
            //当日
            case "30":
                Triangle_time.localPosition = new Vector3(0f, 9.91f, 0f);
                Triangle_date.localPosition = new Vector3(0f, 11.24f, 0f);
                Square.localPosition = new Vector3(0f, 10.57f, 0f);
                Triangle_time.localScale = new Vector3(0.277f, 0.277f, 0.277f);
                Triangle_date.localScale = new Vector3(0.277f, 0.277f, 0.277f);
                Square.localScale = new Vector3(0.277f, 0.277f, 0.277f);
                break;

            //ボタン設定時
            case "35":
                Triangle_time.localPosition = new Vector3(0f, 8.91f, 0f);
                Triangle_date.localPosition = new Vector3(0f, 10.22f, 0f);
                Square.localPosition = new Vector3(0f, 9.56f, 0f);
                Triangle_time.localScale = new Vector3(0.25f, 0.25f, 0.25f);
                Triangle_date.localScale = new Vector3(0.25f, 0.25f, 0.25f);
                Square.localScale = new Vector3(0.25f, 0.25f, 0.25f);
                break;
        }
    }

    //回転角度を取得・・・・・・・・・・・・・・・・・・・・・・・・・・・・・・
    private float getRollTime(DateTime TIMEVALUE, String MODE = null)
    {
        DateTime inputTime = TIMEVALUE;

        float rollTime = 0f;

        //純粋な１ヶ月の日数
        int DaysInMonth = DateTime.DaysInMonth(inputTime.Year, inputTime.Month);

        float a_deg = monthDeg_array[inputTime.Month - 1]; //今いる月のデータ
        float b_deg = 0f; //次の月のデータ

        //12月の場合は Endを360に(今回の月の管理プログラムにはないが)
        if (inputTime.Month == 12)
        {
            b_deg = 360f;
        }
        //2月の場合は 29を省いた値を基準値として扱う
        else if (inputTime.Month == 2)
        {
            b_deg = 58.1f;
            DaysInMonth = 28;
        }
        else
        {
            b_deg = monthDeg_array[inputTime.Month];
        }

        // (角度差)÷(日数) ここで 角度事の日数を求める
        float deg_day = (b_deg - a_deg) / DaysInMonth;

        //影の角度 = (今月の角度の和) + ((角度事の日数)x今月の日数)
        float day_rollTime = a_deg + (deg_day * (inputTime.Day - 1));

        //29日が属する月においては_29という補正値を持たせることで調整
        if (DateTime.IsLeapYear(inputTime.Year) && inputTime.Month == 2 && inputTime.Day == 29)
        {
            day_rollTime = 57.614f;
        }

        //1時間あたりの角度
        float time_roll_deg = ((inputTime.Minute + (inputTime.Hour * 60f)) * 360f / 1440f);

        //マザーの場合は中身を変えるため簡単な分岐を付ける
        if (MODE == "DAY")
        {
            rollTime = -day_rollTime;
        }
        else if (MODE == "TIME")
        {
            rollTime = time_roll_deg;
        }
        else
        {
            rollTime = day_rollTime + time_roll_deg;
        }

        //マイナス180度から補正
        if (rollTime < -180f)
        {
            rollTime += 360f;
        }

        return rollTime;
    }

    public void changeLangageStyle(string LANGSTR)
    {
        switch (LANGSTR)
        {
            case "ja":
                //データの取得　ここで GIOサービスの復旧
                GioService GioService = SystemMaster.GetComponent<GioService>();
                if (GioService.isRunning)
                    SystemMaster.upDateGioData(GioService.latitude, GioService.longitude);
                break;

            case "en":
                // The "en" branch sets the latitude to 35 and keeps the stored longitude.
                upDateLocate(35f, data_long);
                break;
        }


        // Whatever the language, the same string is passed on to all three display components.
        plate_cover.changeLangageStyle(LANGSTR);
        plate_main.changeLangageStyle(LANGSTR);
        planets.changeLangageStyle(LANGSTR);
    }
}
