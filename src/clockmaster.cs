/*
 * Keeps an app-side clock that runs at real time plus a user-set offset, and draws it with sprite
 * digits for year, month, day, hour and minute. Awake finds the scene objects, records their
 * Japanese-layout positions, fills the sprite dictionary and draws the current time. Start then
 * adjusts the layout for mobile and for English. Each frame, Update compares the real clock with
 * the last frame and rebuilds the app time from diff_time. When a minute or larger field changed,
 * or the app resumed, it pushes the time to starplate and redraws (on desktop only while
 * clock_flag is on). flucTime and rollTime change the offset on request, and changeDisp redraws
 * only the digit groups whose cached app_ value differs.
 */
using System.Collections.Generic;
using UnityEngine;

public class clockmaster : MonoBehaviour
{

    /// <summary>
    /// Scene components found by name in Awake. starplate also supplies clock_flag, which decides
    /// whether the app time follows the real clock.
    /// </summary>
    private starplate starplate;
    private planets planets;
    private digit_stepper digit_stepper;

    public System.DateTime date_current;//インスタンスプロパティ(現在時刻)
    public System.DateTime date_app;//インスタンスプロパティ(アプリ内現在時刻)
    /// <summary>
    /// Offset of app time from real time. date_app is rebuilt as date_current plus this value, so
    /// changing the shown time means changing this offset.
    /// </summary>
    public System.TimeSpan diff_time;

    /// <summary>
    /// Cached values last drawn by changeDisp. They start at 0 and let it skip unchanged groups.
    /// rollTime also reads app_year, app_month and app_day to keep a roll on the displayed day.
    /// </summary>
    public int app_year,app_month,app_day,app_hour,app_min;

    /// <summary>
    /// Maps a key to its sprite. Digits and "n" are the Japanese set, the same keys with an "_E"
    /// suffix are the English set, and there are also unit marks and the English month names E_m1
    /// to E_m12.
    /// </summary>
    private Dictionary<string, Sprite> dic_numImg;

    /// <summary>
    /// Blank sprite for unused leading positions. It is also registered under "n_E" so that English
    /// lookups of a blank succeed.
    /// </summary>
    [SerializeField]
    private Sprite sp_n;
    [SerializeField]
    private Sprite sp_0;
    [SerializeField]
    private Sprite sp_1;
    [SerializeField]
    private Sprite sp_2;
    [SerializeField]
    private Sprite sp_3;
    [SerializeField]
    private Sprite sp_4;
    [SerializeField]
    private Sprite sp_5;
    [SerializeField]
    private Sprite sp_6;
    [SerializeField]
    private Sprite sp_7;
    [SerializeField]
    private Sprite sp_8;
    [SerializeField]
    private Sprite sp_9;



    [SerializeField]
    private Sprite sp_0_E;
    [SerializeField]
    private Sprite sp_1_E;
    [SerializeField]
    private Sprite sp_2_E;
    [SerializeField]
    private Sprite sp_3_E;
    [SerializeField]
    private Sprite sp_4_E;
    [SerializeField]
    private Sprite sp_5_E;
    [SerializeField]
    private Sprite sp_6_E;
    [SerializeField]
    private Sprite sp_7_E;
    [SerializeField]
    private Sprite sp_8_E;
    [SerializeField]
    private Sprite sp_9_E;


    /// <summary>
    /// Japanese unit marks shown after month, day and hour. sp_E_m1 to sp_E_m12 are whole
    /// month-name sprites, and sp_E_conma and sp_E_colon take the day and hour unit slots in
    /// English.
    /// </summary>
    [SerializeField]
    private Sprite sp_disp_month;
    [SerializeField]
    private Sprite sp_disp_day;
    [SerializeField]
    private Sprite sp_disp_hour;
    [SerializeField]
    private Sprite sp_E_m1;
    [SerializeField]
    private Sprite sp_E_m2;
    [SerializeField]
    private Sprite sp_E_m3;
    [SerializeField]
    private Sprite sp_E_m4;
    [SerializeField]
    private Sprite sp_E_m5;
    [SerializeField]
    private Sprite sp_E_m6;
    [SerializeField]
    private Sprite sp_E_m7;
    [SerializeField]
    private Sprite sp_E_m8;
    [SerializeField]
    private Sprite sp_E_m9;
    [SerializeField]
    private Sprite sp_E_m10;
    [SerializeField]
    private Sprite sp_E_m11;
    [SerializeField]
    private Sprite sp_E_m12;
    [SerializeField]
    private Sprite sp_E_colon;
    [SerializeField]
    private Sprite sp_E_conma;


    /// <summary>
    /// Digit slots, most significant first: yyyy to y for the year, mm and m for the month, dd and
    /// d for the day, hh and h for the hour, nn and n for the minute. The disp_ objects hold the
    /// unit marks between groups.
    /// </summary>
    private GameObject yyyy, yyy, yy, y, mm, m, dd, d, hh, h, nn, n;
    private GameObject disp_year, disp_month, disp_day, disp_hour, disp_min;
    /// <summary>
    /// Positions keyed by slot name. Plain keys hold positions captured from the scene in Awake,
    /// and "_E" keys hold fixed English-layout positions. changeLangageStyle picks one set by
    /// suffix.
    /// </summary>
    private Dictionary<string, Vector3> dispPos_dic;
    private UnityEngine.UI.Image img_yyyy, img_yyy, img_yy, img_y, img_mm, img_m, img_dd, img_d, img_hh, img_h, img_nn, img_n; 
    private UnityEngine.UI.Image img_disp_year, img_disp_month, img_disp_day, img_disp_hour, img_disp_min;

    /// <summary>
    /// Every lookup here uses GameObject.Find by name, so each named object must exist and be
    /// active when Awake runs, or the GetComponent calls that follow throw.
    /// </summary>
    void Awake(){

        this.starplate = GameObject.Find("starplate").GetComponent<starplate>();
        this.planets = GameObject.Find("planets").GetComponent<planets>();
        this.digit_stepper = GameObject.Find("stepper").GetComponent<digit_stepper>();

        yyyy = GameObject.Find("yyyy");
        yyy = GameObject.Find("yyy");
        yy = GameObject.Find("yy");
        y = GameObject.Find("y");
        mm = GameObject.Find("mm");
        m = GameObject.Find("m");
        dd = GameObject.Find("dd");
        d = GameObject.Find("d");
        hh = GameObject.Find("hh");
        h = GameObject.Find("h");
        nn = GameObject.Find("nn");
        n = GameObject.Find("n");

        disp_year = GameObject.Find("disp_year");
        disp_month = GameObject.Find("disp_month");
        disp_day = GameObject.Find("disp_day");
        disp_hour = GameObject.Find("disp_hour");
        disp_min = GameObject.Find("disp_min");

        // Positions are captured before any language switch moves the slots, so these plain
        // entries are the Japanese layout that changeLangageStyle("ja") restores. mm and m are
        // left out because English hides them instead of moving them.
        dispPos_dic = new Dictionary<string, Vector3>();
        dispPos_dic.Add("yyyy", yyyy.transform.localPosition);
        dispPos_dic.Add("yyy", yyy.transform.localPosition);
        dispPos_dic.Add("yy", yy.transform.localPosition);
        dispPos_dic.Add("y", y.transform.localPosition);
        dispPos_dic.Add("dd", dd.transform.localPosition);
        dispPos_dic.Add("d", d.transform.localPosition);
        dispPos_dic.Add("hh", hh.transform.localPosition);
        dispPos_dic.Add("h", h.transform.localPosition);
        dispPos_dic.Add("nn", nn.transform.localPosition);
        dispPos_dic.Add("n", n.transform.localPosition);
        dispPos_dic.Add("disp_month", disp_month.transform.localPosition);
        dispPos_dic.Add("disp_day", disp_day.transform.localPosition);
        dispPos_dic.Add("disp_hour", disp_hour.transform.localPosition);

        // English layout positions, in the parent's local units. A slot moved by
        // changeLangageStyle needs both a plain entry and an "_E" entry, or the lookup there
        // throws KeyNotFoundException.
        dispPos_dic.Add("yyyy_E", new Vector3(880.0f, 0.0f, 0.0f));
        dispPos_dic.Add("yyy_E", new Vector3(960.0f, 0.0f, 0.0f));
        dispPos_dic.Add("yy_E", new Vector3(1040.0f, 0.0f, 0.0f));
        dispPos_dic.Add("y_E", new Vector3(1120.0f, 0.0f, 0.0f));
        dispPos_dic.Add("dd_E", new Vector3(650.0f, 0.0f, 0.0f));
        dispPos_dic.Add("d_E", new Vector3(730.0f, 0.0f, 0.0f));
        dispPos_dic.Add("hh_E", new Vector3(296.0f, 0.0f, 0.0f));
        dispPos_dic.Add("h_E", new Vector3(376.0f, 0.0f, 0.0f));
        dispPos_dic.Add("nn_E", new Vector3(504.0f, 0.0f, 0.0f));
        dispPos_dic.Add("n_E", new Vector3(584.0f, 0.0f, 0.0f));
        dispPos_dic.Add("disp_month_E", new Vector3(335.0f, 0.0f, 0.0f));
        dispPos_dic.Add("disp_day_E", new Vector3(810.0f, 0.0f, 0.0f));
        dispPos_dic.Add("disp_hour_E", new Vector3(465.0f, 0.0f, 0.0f));

        img_yyyy = yyyy.GetComponent<UnityEngine.UI.Image>();
        img_yyy = yyy.GetComponent<UnityEngine.UI.Image>();
        img_yy = yy.GetComponent<UnityEngine.UI.Image>();
        img_y = y.GetComponent<UnityEngine.UI.Image>();
        img_mm = mm.GetComponent<UnityEngine.UI.Image>();
        img_m = m.GetComponent<UnityEngine.UI.Image>();
        img_dd = dd.GetComponent<UnityEngine.UI.Image>();
        img_d = d.GetComponent<UnityEngine.UI.Image>();
        img_hh = hh.GetComponent<UnityEngine.UI.Image>();
        img_h = h.GetComponent<UnityEngine.UI.Image>();
        img_nn = nn.GetComponent<UnityEngine.UI.Image>();
        img_n = n.GetComponent<UnityEngine.UI.Image>();

        img_disp_year = disp_year.GetComponent<UnityEngine.UI.Image>();
        img_disp_month = disp_month.GetComponent<UnityEngine.UI.Image>();
        img_disp_day = disp_day.GetComponent<UnityEngine.UI.Image>();
        img_disp_hour = disp_hour.GetComponent<UnityEngine.UI.Image>();
        img_disp_min = disp_min.GetComponent<UnityEngine.UI.Image>();

        // Keys are plain strings, so a digit is looked up as its character plus the language
        // suffix. For example, minute 45 in English reads "4_E" and "5_E".
        dic_numImg = new Dictionary<string, Sprite>();
        dic_numImg.Add("n", sp_n);
        dic_numImg.Add("0", sp_0);
        dic_numImg.Add("1", sp_1);
        dic_numImg.Add("2", sp_2);
        dic_numImg.Add("3", sp_3);
        dic_numImg.Add("4", sp_4);
        dic_numImg.Add("5", sp_5);
        dic_numImg.Add("6", sp_6);
        dic_numImg.Add("7", sp_7);
        dic_numImg.Add("8", sp_8);
        dic_numImg.Add("9", sp_9);
        dic_numImg.Add("month", sp_disp_month);
        dic_numImg.Add("day", sp_disp_day);
        dic_numImg.Add("hour", sp_disp_hour);

        dic_numImg.Add("n_E", sp_n);
        dic_numImg.Add("0_E", sp_0_E);
        dic_numImg.Add("1_E", sp_1_E);
        dic_numImg.Add("2_E", sp_2_E);
        dic_numImg.Add("3_E", sp_3_E);
        dic_numImg.Add("4_E", sp_4_E);
        dic_numImg.Add("5_E", sp_5_E);
        dic_numImg.Add("6_E", sp_6_E);
        dic_numImg.Add("7_E", sp_7_E);
        dic_numImg.Add("8_E", sp_8_E);
        dic_numImg.Add("9_E", sp_9_E);
        dic_numImg.Add("day_E", sp_E_conma);
        dic_numImg.Add("hour_E", sp_E_colon);
        dic_numImg.Add("E_m1", sp_E_m1);
        dic_numImg.Add("E_m2", sp_E_m2);
        dic_numImg.Add("E_m3", sp_E_m3);
        dic_numImg.Add("E_m4", sp_E_m4);
        dic_numImg.Add("E_m5", sp_E_m5);
        dic_numImg.Add("E_m6", sp_E_m6);
        dic_numImg.Add("E_m7", sp_E_m7);
        dic_numImg.Add("E_m8", sp_E_m8);
        dic_numImg.Add("E_m9", sp_E_m9);
        dic_numImg.Add("E_m10", sp_E_m10);
        dic_numImg.Add("E_m11", sp_E_m11);
        dic_numImg.Add("E_m12", sp_E_m12);

        // Starting with the app time equal to real time gives a zero offset. changeDisp runs here
        // so the digits are filled before Start moves or restyles them.
        this.date_current = System.DateTime.Now;
        this.date_app = this.date_current;
        this.diff_time = this.date_app - this.date_current;
        Debug.Log("▼start clock");
        changeDisp ( this.date_app );
    }

    // Start is called before the first frame update
    void Start()
    {

        // Mobile layout: the stepper is hidden and the date and star rows move to y 0. The
        // hour-minute row sits one date-row height below them, and the whole clock is scaled to
        // 0.215.
        if( SystemMaster.isMobile ){

            GameObject.Find("stepper").SetActive(false);

            RectTransform dispYMD = this.transform.Find("dispYMD").gameObject.GetComponent<RectTransform>();
            dispYMD.localPosition = new Vector3( dispYMD.localPosition.x, 0 ,dispYMD.localPosition.z );

            RectTransform disp_star = this.transform.Find("disp_star").gameObject.GetComponent<RectTransform>();
            disp_star.localPosition = new Vector3( disp_star.localPosition.x, 0 ,disp_star.localPosition.z );

            RectTransform dispHN = this.transform.Find("dispHN").gameObject.GetComponent<RectTransform>();
            dispHN.localPosition = new Vector3( dispHN.localPosition.x, -dispYMD.sizeDelta.y ,dispHN.localPosition.z );

            RectTransform bk = this.transform.Find("bk").gameObject.GetComponent<RectTransform>();
            bk.anchoredPosition = new Vector2( 0, 55.0f );
            bk.sizeDelta = new Vector2( 750.0f, 185.0f );

            RectTransform rt = this.GetComponent<RectTransform>();
            rt.localScale = new Vector2(0.215f, 0.215f);
            

        }

        // Sprites start in the Japanese set from Awake, so only English needs a restyle here.
        if( SystemMaster.appLang == "en" ){
            changeLangageStyle("en");
        }

    }

    // Update is called once per frame
    void Update()
    {

        // date_current still holds last frame's time at this point, so these checks detect a tick
        // of the real clock.
        System.DateTime now = System.DateTime.Now;
        bool isChangeTime = false;

        // The chain stops at the first differing field, so only one message is logged per frame.
        // Any difference in minute, hour, day, month or year sets the flag.
        if( this.date_current.Minute != now.Minute ){
            Debug.Log("▼passedMin");
            isChangeTime = true;
        }else if( this.date_current.Hour != now.Hour ){
            Debug.Log("▼passedHour");
            isChangeTime = true;
        }else if( this.date_current.Day != now.Day ){
            Debug.Log("▼passedDay");
            isChangeTime = true;
        }else if( this.date_current.Month != now.Month ){
            Debug.Log("▼passedMonth");
            isChangeTime = true;
        }else if( this.date_current.Year != now.Year ){
            Debug.Log("▼passedYear");
            isChangeTime = true;
        }

        // A resume recorded by OnApplicationPause is handled once here. The state returns to
        // "adle", a redraw is forced because time passed while paused, and touches in progress on
        // the plates and posters are cancelled. The posters may be absent, so they are checked
        // before use.
        if( clockActivate == "resume" ){
            Debug.Log("▼resume");
            clockActivate = "adle";

            isChangeTime = true;

            GameObject.Find("plate_cover").GetComponent<plate_cover>().cancelTouch();
            GameObject.Find("plate_main").GetComponent<plate_main>().cancelTouch();
            if(GameObject.Find("poster_app")){
                GameObject.Find("poster_app").GetComponent<poster_image>().cancelTouch();
            }
            if(GameObject.Find("poster_use")){
                GameObject.Find("poster_use").GetComponent<poster_image>().cancelTouch();
            }

        }

        // With clock_flag off, date_app is not advanced, so the shown time stays where it was
        // while real time moves on.
        this.date_current = now;
        if(this.starplate.clock_flag){//もし時計スイッチがオンなら
            this.date_app = this.date_current + this.diff_time;
        }
        // On desktop the stepper is told to step forward on each change, but the digits are
        // redrawn only while clock_flag is on. On mobile there is no stepper, and the digits are
        // redrawn on every change.
        if( !SystemMaster.isMobile ){
            if( isChangeTime ){
                this.starplate.clockChangePlate(this.date_app);
                this.digit_stepper.chkStepper("+");
                if(this.starplate.clock_flag){//もし時計スイッチがオンなら
                    changeDisp ( this.date_app );
                }
            }
        }else{
            if( isChangeTime ){
                this.starplate.clockChangePlate(this.date_app);
                changeDisp ( this.date_app );
            }
        }

    }

    /// <summary>
    /// Pause sets "pause". A later unpause becomes "resume" only if that pause was seen, so Update
    /// forces one refresh per pause.
    /// </summary>
    void OnApplicationPause(bool pauseStatus){
        if(pauseStatus){
            Debug.Log("\n[clock ResignActive or onPause]");
            clockActivate = "pause";
        }else{
            Debug.Log("\n[clock DidBecomeActive or onResume]");
            if(clockActivate == "pause"){
                clockActivate = "resume";
            }
        }
    }

    //各種変動
    public System.DateTime flucTime( string TRG, int VAL){
        // Applies a signed change of VAL units to the app time, where TRG names the unit; the
        // prefixed variants act the same. "reset" and "clock" go back to real time. The new offset
        // is stored, the desktop stepper is told the direction, the digits are redrawn, and the
        // new app time is returned.
        Debug.Log( "\t▽flucTime " + TRG + ":" + VAL );

        System.DateTime dateNew = this.date_app;
        string dateFlick = "";
        // Zero counts as forward. The sign only sets the stepper's direction, since the Add calls
        // take VAL as it is.
        if( VAL >= 0 ){
            dateFlick = "+";
        }else{
            dateFlick = "-";
        }

        switch(TRG){
            case "year":
            case "d_year":
                // AddYears and AddMonths clamp to the last day of a shorter month, so a later step
                // back may not land on the day the first step started from.
                dateNew = dateNew.AddYears( VAL );
                break;
            case "month":
            case "d_month":
                dateNew = dateNew.AddMonths( VAL );
                break;
            case "day":
            case "d_day":
                dateNew = dateNew.AddDays( VAL );
                break;
            case "hour":
            case "d_hour":
                dateNew = dateNew.AddHours( VAL );
                break;
            case "min":
            case "d_min":
            case "a_min":
            case "s_min":
            case "m_min":
                dateNew = dateNew.AddMinutes( VAL );
                break;
            case "reset":
                dateNew = this.date_current;
                dateFlick = "both";
                break;
            case "clock":
                dateNew = this.date_current;
                dateFlick = "both";
                break;
            // An unknown TRG leaves dateNew equal to date_app, so the offset is only recomputed
            // from it, and the stepper call and redraw still happen.
            default:
                break;
        }

        // Storing the offset rather than the time lets Update keep the change while the real clock
        // runs. date_app is rebuilt from it, which gives back dateNew.
        this.diff_time = dateNew - this.date_current;
        this.date_app = this.date_current + this.diff_time;

        if( !SystemMaster.isMobile ){
            this.digit_stepper.chkStepper(dateFlick);
        }
        changeDisp ( this.date_app );

        return this.date_app;
    }

    //時刻目盛り変動
    public void rollTime( float VALUE){
        // Moves the app time by VALUE minutes from the time scale but keeps it on the displayed
        // day. If the step crosses midnight, the new hour and minute are kept and the date is set
        // back to app_year, app_month and app_day. Example: 23:50 plus 20 gives 00:10 of the next
        // day, which becomes 00:10 of the same day, and the stepper is told "both".
        Debug.Log( "\t▽rollTime " + VALUE );

        System.DateTime dateNew = this.date_app;
        string dateFlick = "";
        if( VALUE >= 0 ){
            dateFlick = "+";
        }else{
            dateFlick = "-";
        }
        dateNew = dateNew.AddMinutes( VALUE );
        // Relies on app_year, app_month and app_day matching the drawn date, which changeDisp
        // keeps current.
        if( dateNew.Day != this.app_day ){
            dateNew = new System.DateTime( this.app_year, this.app_month, this.app_day, dateNew.Hour, dateNew.Minute, dateNew.Second );
            dateFlick = "both";
        }

        this.diff_time = dateNew - this.date_current;
        this.date_app = this.date_current + this.diff_time;

        if (!SystemMaster.isMobile)
            this.digit_stepper.chkStepper(dateFlick);

        changeDisp( this.date_app );
        // Unlike flucTime, a roll also moves the planets to the new app time.
        this.planets.planetaryPosition(this.date_app);
    }

    /// <summary>
    /// Redraws each group whose value differs from its cached app_ field, then stores the new
    /// value. The language suffix picks the sprite set for every lookup.
    /// </summary>
    private void changeDisp( System.DateTime DATE){

        string suf="";
        if(SystemMaster.appLang == "en"){ suf="_E"; }

        if( this.app_year != DATE.Year ){
            this.app_year = DATE.Year;
            string tmp = this.app_year.ToString();
            // Years shorter than four digits get blanks on the left. For example, year 987 shows
            // blank, 9, 8, 7.
            if( tmp.Length == 4 ){
                img_yyyy.sprite = dic_numImg[tmp.Substring(0, 1)+suf];
                img_yyy.sprite = dic_numImg[tmp.Substring(1, 1)+suf];
                img_yy.sprite = dic_numImg[tmp.Substring(2, 1)+suf];
                img_y.sprite = dic_numImg[tmp.Substring(3, 1)+suf];
            }else if( tmp.Length == 3 ){
                img_yyyy.sprite = sp_n;
                img_yyy.sprite = dic_numImg[tmp.Substring(0, 1)+suf];
                img_yy.sprite = dic_numImg[tmp.Substring(1, 1)+suf];
                img_y.sprite = dic_numImg[tmp.Substring(2, 1)+suf];
            }else if( tmp.Length == 2 ){
                img_yyyy.sprite = sp_n;
                img_yyy.sprite = sp_n;
                img_yy.sprite = dic_numImg[tmp.Substring(0, 1)+suf];
                img_y.sprite = dic_numImg[tmp.Substring(1, 1)+suf];
            }else if( tmp.Length == 1 ){
                img_yyyy.sprite = sp_n;
                img_yyy.sprite = sp_n;
                img_yy.sprite = sp_n;
                img_y.sprite = dic_numImg[tmp.Substring(0, 1)+suf];
            }
        }

        if( this.app_month != DATE.Month ){
            this.app_month = DATE.Month;
            // In English the month is one month-name sprite, and the mm and m slots stay hidden.
            // In Japanese the month digits always use the plain keys.
            if( suf != "" ){
                img_disp_month.sprite = dic_numImg["E_m"+this.app_month.ToString()];
            }else{
                string tmp = this.app_month.ToString();
                if( tmp.Length == 2 ){
                    img_mm.sprite = dic_numImg[tmp.Substring(0, 1)];
                    img_m.sprite = dic_numImg[tmp.Substring(1, 1)];
                }else if( tmp.Length == 1 ){
                    img_mm.sprite = sp_n;
                    img_m.sprite = dic_numImg[tmp.Substring(0, 1)];
                }
            }
        }

        if( this.app_day != DATE.Day ){
            this.app_day = DATE.Day;
            string tmp = this.app_day.ToString();
            if( tmp.Length == 2 ){
                img_dd.sprite = dic_numImg[tmp.Substring(0, 1)+suf];
                img_d.sprite = dic_numImg[tmp.Substring(1, 1)+suf];
            }else if( tmp.Length == 1 ){
                // Day and hour turn a missing leading digit into a blank. For example, 9 shows
                // blank and 9.
                img_dd.sprite = sp_n;
                img_d.sprite = dic_numImg[tmp.Substring(0, 1)+suf];
            }
        }

        if( this.app_hour != DATE.Hour ){
            this.app_hour = DATE.Hour;
            string tmp = this.app_hour.ToString();
            if( tmp.Length == 2 ){
                img_hh.sprite = dic_numImg[tmp.Substring(0, 1)+suf];
                img_h.sprite = dic_numImg[tmp.Substring(1, 1)+suf];
            }else if( tmp.Length == 1 ){
                img_hh.sprite = sp_n;
                img_h.sprite = dic_numImg[tmp.Substring(0, 1)+suf];
            }
        }
        

        if( this.app_min != DATE.Minute ){
            this.app_min = DATE.Minute;
            string tmp = this.app_min.ToString();
            if( tmp.Length == 2 ){
                img_nn.sprite = dic_numImg[tmp.Substring(0, 1)+suf];
                img_n.sprite = dic_numImg[tmp.Substring(1, 1)+suf];
            }else if( tmp.Length == 1 ){
                // Minutes keep a leading zero instead, so 7 shows 0 and 7.
                img_nn.sprite = dic_numImg["0"+suf];
                img_n.sprite = dic_numImg[tmp.Substring(0, 1)+suf];
            }
        }

        Debug.Log("\t\t▽changeDisp:"+ this.app_year.ToString() + "/" + this.app_month.ToString() + "/" + this.app_day.ToString() + " " + this.app_hour.ToString() + ":" + this.app_min.ToString() );

    }

    /// <summary>
    /// Switches the digit slots between the Japanese and English sprite sets and layouts. Each
    /// digit sprite is mapped back to its key from the sixth character of its asset name, so those
    /// names must carry the digit or n at that index. Any string other than "en" selects the plain
    /// keys.
    /// </summary>
    public void changeLangageStyle( string LANGSTR ){
        string suf="";
        if( LANGSTR == "en" ){ suf="_E"; }

        img_yyyy.sprite = dic_numImg[img_yyyy.sprite.name.Substring(5, 1) +suf];
        img_yyy.sprite = dic_numImg[img_yyy.sprite.name.Substring(5, 1) +suf];
        img_yy.sprite = dic_numImg[img_yy.sprite.name.Substring(5, 1) +suf];
        img_y.sprite = dic_numImg[img_y.sprite.name.Substring(5, 1) +suf];

        img_dd.sprite = dic_numImg[img_dd.sprite.name.Substring(5, 1) +suf];
        img_d.sprite = dic_numImg[img_d.sprite.name.Substring(5, 1) +suf];

        img_hh.sprite = dic_numImg[img_hh.sprite.name.Substring(5, 1) +suf];
        img_h.sprite = dic_numImg[img_h.sprite.name.Substring(5, 1) +suf];

        img_nn.sprite = dic_numImg[img_nn.sprite.name.Substring(5, 1) +suf];
        img_n.sprite = dic_numImg[img_n.sprite.name.Substring(5, 1) +suf];

        // Positions come from dispPos_dic by the same suffix, so any value other than "en"
        // restores the positions captured in Awake.
        yyyy.transform.localPosition = dispPos_dic["yyyy"+suf];
        yyy.transform.localPosition = dispPos_dic["yyy"+suf];
        yy.transform.localPosition = dispPos_dic["yy"+suf];
        y.transform.localPosition = dispPos_dic["y"+suf];

        dd.transform.localPosition = dispPos_dic["dd"+suf];
        d.transform.localPosition = dispPos_dic["d"+suf];

        hh.transform.localPosition = dispPos_dic["hh"+suf];
        h.transform.localPosition = dispPos_dic["h"+suf];

        nn.transform.localPosition = dispPos_dic["nn"+suf];
        n.transform.localPosition = dispPos_dic["n"+suf];

        disp_month.transform.localPosition = dispPos_dic["disp_month"+suf];
        disp_day.transform.localPosition = dispPos_dic["disp_day"+suf];
        disp_hour.transform.localPosition = dispPos_dic["disp_hour"+suf];


        // Only "ja" and "en" change visibility, unit sprites and sizes. Any other value leaves
        // these as they were.
        switch( LANGSTR ){
            case "ja":

                // Alpha 1 shows the month digits and the year and minute marks again after English
                // has hidden them.
                img_mm.color = new Color( 1, 1, 1, 1 );
                img_m.color = new Color( 1, 1, 1, 1 );

                img_disp_year.color = new Color( 1, 1, 1, 1 );
                img_disp_min.color = new Color( 1, 1, 1, 1 );

                img_disp_month.sprite = dic_numImg["month"] ;
                img_disp_day.sprite = dic_numImg["day"];
                img_disp_hour.sprite = dic_numImg["hour"] ;

                // The month digits are rebuilt from app_month because changeDisp does not update
                // them while English is active.
                string tmp = this.app_month.ToString();
                if( tmp.Length == 2 ){
                    img_mm.sprite = dic_numImg[tmp.Substring(0, 1)];
                    img_m.sprite = dic_numImg[tmp.Substring(1, 1)];
                }else if( tmp.Length == 1 ){
                    img_mm.sprite = sp_n;
                    img_m.sprite = dic_numImg[tmp.Substring(0, 1)];
                }

                // Japanese digit slots are 105 by 120, the unit marks are 120 square, and the
                // backdrop is 750 wide.
                yyyy.GetComponent<RectTransform>().sizeDelta = new Vector2(105, 120);
                yyy.GetComponent<RectTransform>().sizeDelta = new Vector2(105, 120);
                yy.GetComponent<RectTransform>().sizeDelta = new Vector2(105, 120);
                y.GetComponent<RectTransform>().sizeDelta = new Vector2(105, 120);

                mm.GetComponent<RectTransform>().sizeDelta = new Vector2(105, 120);
                m.GetComponent<RectTransform>().sizeDelta = new Vector2(105, 120);

                dd.GetComponent<RectTransform>().sizeDelta = new Vector2(105, 120);
                d.GetComponent<RectTransform>().sizeDelta = new Vector2(105, 120);

                hh.GetComponent<RectTransform>().sizeDelta = new Vector2(105, 120);
                h.GetComponent<RectTransform>().sizeDelta = new Vector2(105, 120);

                nn.GetComponent<RectTransform>().sizeDelta = new Vector2(105, 120);
                n.GetComponent<RectTransform>().sizeDelta = new Vector2(105, 120);



                disp_month.GetComponent<RectTransform>().sizeDelta = new Vector2(120, 120);
                disp_day.GetComponent<RectTransform>().sizeDelta = new Vector2(120, 120);
                disp_hour.GetComponent<RectTransform>().sizeDelta = new Vector2(120, 120);
                this.transform.Find("bk").gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(750, 185);



                break;
            case "en":
                // Alpha 0 hides the month digits and the year and minute marks. The month is shown
                // as a name in disp_month instead.
                img_mm.color = new Color( 1, 1, 1, 0 );
                img_m.color = new Color( 1, 1, 1, 0 );

                img_disp_year.color = new Color( 1, 1, 1, 0 );
                img_disp_min.color = new Color( 1, 1, 1, 0 );

                img_disp_month.sprite = dic_numImg["E_m"+this.app_month.ToString()] ;
                img_disp_day.sprite = dic_numImg["day_E"];
                img_disp_hour.sprite = dic_numImg["hour_E"] ;

                // English digit slots narrow to 80 wide, the month-name slot widens to 290 by 140,
                // the day and hour separators shrink to 40 wide, and the backdrop to 550.
                yyyy.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 120);
                yyy.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 120);
                yy.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 120);
                y.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 120);

                mm.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 120);
                m.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 120);

                dd.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 120);
                d.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 120);

                hh.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 120);
                h.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 120);

                nn.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 120);
                n.GetComponent<RectTransform>().sizeDelta = new Vector2(80, 120);



                disp_month.GetComponent<RectTransform>().sizeDelta = new Vector2(290, 140);
                disp_day.GetComponent<RectTransform>().sizeDelta = new Vector2(40, 120);
                disp_hour.GetComponent<RectTransform>().sizeDelta = new Vector2(40, 120);
                this.transform.Find("bk").gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(550, 185);
                break;

        }

    }

    //時間指定
    //==================================================
    private string clockActivate = "adle"; 

    //2021年10月15日 の未来時刻は 2382年10月15日 過去時刻は 1582年10月15日
    public System.DateTime Limit_future = new System.DateTime(2382, 10, 15, 23, 59, 00);
    /// <summary>
    /// Earliest app time, paired with Limit_future above. Both are public and serialized, so values
    /// set in the Inspector replace these initializers.
    /// </summary>
    public System.DateTime Limit_past = new System.DateTime(1582, 10, 15, 0, 0, 59);
}
