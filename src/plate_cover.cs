/*
 * Lets the user drag and pinch a cover plate with TouchScript gestures and keeps its scale and
 * position within limits that widen as it zooms in. After each accepted change it passes its
 * transform to plate_main.followCover. It also draws a latitude/longitude readout from per-digit
 * sprites. When latitude moves between the 25–30 and 35–45 bands it swaps the cover, star and
 * scale art and the default scale, and it switches the readout between Japanese and English
 * sprites and layouts. Awake fills both lookup dictionaries and caches scene objects by name, so
 * it has to run before Start, the gesture handlers or changeLocateDisp. The gesture handlers share
 * touches and lockposition, and resetPropData rebases them on the current transform.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using TouchScript.Gestures.TransformGestures;
using TouchScript.Gestures;

public class plate_cover : MonoBehaviour
{
    /// <summary>
    /// Looked up in Awake by the scene object names "SystemMaster", "starplate" and "plate_main";
    /// every handler and zoom method depends on them.
    /// </summary>
    private SystemMaster SystemMaster;
    private GioService GioService;
    private plate_main plate_main;
    private starplate starplate;

    /// <summary>
    /// Cached in Awake and used by every positioning, clamping and followCover call.
    /// </summary>
    private Transform thisTrans;

	/// <summary>
	/// Both gestures are fetched from this object in OnEnable; UnsubscribeEvent needs them already
	/// assigned.
	/// </summary>
	private TapGesture gesture_tap;
    private TransformGesture gesture_trans;

    /// <summary>
    /// Active pointer count seen at the previous StateChanged, so a drop in count can be detected;
    /// resetPropData sets it back to 0.
    /// </summary>
    private int touches;
    /// <summary>
    /// Last accepted position. It is restored when a pointer lifts or the scale leaves its range,
    /// and it is updated whenever a position is accepted or clamped.
    /// </summary>
    private Vector3 lockposition;
    private Vector3 lockscale;

    // 拡大縮小比率上限値
    const float scale_max = 1.0f;

    // ズームエリア比率
	const float nightSky_x = 0.0f;	// 日時計ズーム時
	const float nightSky_y = 1.7f;

	const float nightTime_x = -2.6f;	// 星時計ズーム時
	const float nightTime_y = -2.1f;

    // 拡大縮小比率
    const float scale_zoom = 0.5f;

    // LatObject
    GameObject lat_info;
    GameObject lat_num2;
    GameObject lat_num1;

    // LongObject
    GameObject long_info;
    GameObject long_num3;
    GameObject long_num2;
    GameObject long_num1;
    GameObject lat_do;
    GameObject long_do;

    // ----- Sprites(Disp data) ----- //
    // Jpn
    Dictionary<string, Sprite> dispSp_dic;
    /// <summary>
    /// Assigned in the inspector and keyed into dispSp_dic in Awake, so an unassigned slot stores
    /// null and the readout shows nothing there.
    /// </summary>
    [SerializeField] Sprite sp_dir_n;
    [SerializeField] Sprite sp_dir_s;
    [SerializeField] Sprite sp_dir_e;
    [SerializeField] Sprite sp_dir_w;
    [SerializeField] Sprite sp_0;
    [SerializeField] Sprite sp_1;
    [SerializeField] Sprite sp_2;
    [SerializeField] Sprite sp_3;
    [SerializeField] Sprite sp_4;
    [SerializeField] Sprite sp_5;
    [SerializeField] Sprite sp_6;
    [SerializeField] Sprite sp_7;
    [SerializeField] Sprite sp_8;
    [SerializeField] Sprite sp_9;
    [SerializeField] Sprite sp_n;
    [SerializeField] Sprite sp_do;

    // Eng
    [SerializeField] Sprite sp_dir_n_E;
    [SerializeField] Sprite sp_dir_s_E;
    [SerializeField] Sprite sp_dir_e_E;
    [SerializeField] Sprite sp_dir_w_E;
    [SerializeField] Sprite sp_0_E;
    [SerializeField] Sprite sp_1_E;
    [SerializeField] Sprite sp_2_E;
    [SerializeField] Sprite sp_3_E;
    [SerializeField] Sprite sp_4_E;
    [SerializeField] Sprite sp_5_E;
    [SerializeField] Sprite sp_6_E;
    [SerializeField] Sprite sp_7_E;
    [SerializeField] Sprite sp_8_E;
    [SerializeField] Sprite sp_9_E;
    [SerializeField] Sprite sp_do_E;

    // Disp LAT Components
    SpriteRenderer img_lat_info;
    SpriteRenderer img_lat_num2;
    SpriteRenderer img_lat_num1;

    // Disp LONG Components
    SpriteRenderer img_long_info;
    SpriteRenderer img_long_num3;
    SpriteRenderer img_long_num2;
    SpriteRenderer img_long_num1;
    SpriteRenderer img_lat_do;
    SpriteRenderer img_long_do;
    // ---------- //

    // print color define
    static readonly Color bluedisp  = new Color(0f,0.2f,0.6f,1f);
    static readonly Color blackdisp = new Color(0f,0f,0f,1f);

    // 表示位置格納用Dictionary
    Dictionary<string,Vector3> dispPos_dic;

    // plate_Coverベース名
    private string n_cover_str = "plate_cover_n35";
    /// <summary>
    /// Latitude band of the cover art now loaded; changeLocateDisp swaps art only when the new band
    /// differs from it, and changeLangageStyle reloads the Japanese cover from it.
    /// </summary>
    public int cover_Lat = 35;

    // latintudeサイズ管理
	float scale_normallat = 0.28f;  // 035,040,045 scale_def
	float scale_lowlat = 0.2545f;    // 025,030 scale_def
	/// <summary>
	/// Minimum pinch scale and the scale zoomDef restores. It is always either scale_normallat or
	/// scale_lowlat, and changeLocateDisp compares it with both to tell which art set is loaded.
	/// </summary>
	float scale_def = 0.28f;    // プライベート変数
    /// <summary>
    /// Flips on each Plate_size_test call to alternate between its two branches.
    /// </summary>
    bool reset_scale_flg = true;

    //============================
    // Life Cycle Functions
    //============================
    void Awake ()
    {
		// Digits use keys "0" to "9", "n" is the blank used to pad missing leading digits, and
		// English entries add the "_E" suffix, so callers pick a set by appending langStr. "n_E"
		// maps to the same blank sprite as "n".
		dispSp_dic = new Dictionary<string, Sprite>();
        dispSp_dic.Add("0",sp_0);
        dispSp_dic.Add("1",sp_1);
        dispSp_dic.Add("2",sp_2);
        dispSp_dic.Add("3",sp_3);
        dispSp_dic.Add("4",sp_4);
        dispSp_dic.Add("5",sp_5);
        dispSp_dic.Add("6",sp_6);
        dispSp_dic.Add("7",sp_7);
        dispSp_dic.Add("8",sp_8);
        dispSp_dic.Add("9",sp_9);
        dispSp_dic.Add("sp_dir_n",sp_dir_n);
        dispSp_dic.Add("sp_dir_s",sp_dir_s);
        dispSp_dic.Add("sp_dir_w",sp_dir_w);
        dispSp_dic.Add("sp_dir_e",sp_dir_e);
        dispSp_dic.Add("sp_do",sp_do);
        dispSp_dic.Add("n",sp_n);

        dispSp_dic.Add("0_E",sp_0_E);
        dispSp_dic.Add("1_E",sp_1_E);
        dispSp_dic.Add("2_E",sp_2_E);
        dispSp_dic.Add("3_E",sp_3_E);
        dispSp_dic.Add("4_E",sp_4_E);
        dispSp_dic.Add("5_E",sp_5_E);
        dispSp_dic.Add("6_E",sp_6_E);
        dispSp_dic.Add("7_E",sp_7_E);
        dispSp_dic.Add("8_E",sp_8_E);
        dispSp_dic.Add("9_E",sp_9_E);
        dispSp_dic.Add("n_E",sp_n);
        dispSp_dic.Add("sp_dir_n_E",sp_dir_n_E);
        dispSp_dic.Add("sp_dir_s_E",sp_dir_s_E);
        dispSp_dic.Add("sp_dir_w_E",sp_dir_w_E);
        dispSp_dic.Add("sp_dir_e_E",sp_dir_e_E);
        dispSp_dic.Add("sp_do_E",sp_do_E);

        // LatObject
        lat_info  = GameObject.Find("lat_info");
        lat_num2  = GameObject.Find("lat_num2");
        lat_num1  = GameObject.Find("lat_num1");
        // LongObject
        long_info = GameObject.Find("long_info");
        long_num3 = GameObject.Find("long_num3");
        long_num2 = GameObject.Find("long_num2");
        long_num1 = GameObject.Find("long_num1");
        lat_do    = GameObject.Find("lat_do");
        long_do   = GameObject.Find("long_do");

        // Components
        img_lat_info  = lat_info.GetComponent<SpriteRenderer>();
        img_lat_num2  = lat_num2.GetComponent<SpriteRenderer>();
        img_lat_num1  = lat_num1.GetComponent<SpriteRenderer>();
        img_long_info = long_info.GetComponent<SpriteRenderer>();
        img_long_num3 = long_num3.GetComponent<SpriteRenderer>();
        img_long_num2 = long_num2.GetComponent<SpriteRenderer>();
        img_long_num1 = long_num1.GetComponent<SpriteRenderer>();
        img_lat_do    = lat_do.GetComponent<SpriteRenderer>();
        img_long_do   = long_do.GetComponent<SpriteRenderer>();

        // Disp Position
        dispPos_dic = new Dictionary<string,Vector3>();
        // JPN
		dispPos_dic.Add("lat_info", lat_info.transform.localPosition);
		dispPos_dic.Add("lat_num2", lat_num2.transform.localPosition);
		dispPos_dic.Add("lat_num1", lat_num1.transform.localPosition);
		dispPos_dic.Add("long_info", long_info.transform.localPosition);
		dispPos_dic.Add("long_num3", long_num3.transform.localPosition);
		dispPos_dic.Add("long_num2", long_num2.transform.localPosition);
		dispPos_dic.Add("long_num1", long_num1.transform.localPosition);
		dispPos_dic.Add("lat_do", lat_do.transform.localPosition);
		dispPos_dic.Add("long_do", long_do.transform.localPosition);
        // ENG
		dispPos_dic.Add("lat_info_E", new Vector3(-1.0f, 0.82f, 0));
		dispPos_dic.Add("lat_num2_E", new Vector3(-2.6f, 0.44f, 0));
		dispPos_dic.Add("lat_num1_E", new Vector3(-2.1f, 0.44f, 0));
		dispPos_dic.Add("long_info_E", new Vector3(2.25f, 0.82f, 0));
		dispPos_dic.Add("long_num3_E", new Vector3(0.15f, 0.44f, 0));
		dispPos_dic.Add("long_num2_E", new Vector3(0.65f, 0.44f, 0));
		dispPos_dic.Add("long_num1_E", new Vector3(1.15f, 0.44f, 0));
		dispPos_dic.Add("lat_do_E", new Vector3(-1.55f, 0.35f, 0));
		dispPos_dic.Add("long_do_E", new Vector3(1.7f, 0.35f, 0));
		
        // Script
        SystemMaster = GameObject.Find("SystemMaster").GetComponent<SystemMaster>();
        GioService = GameObject.Find("SystemMaster").GetComponent<GioService>();
        starplate = GameObject.Find("starplate").GetComponent<starplate>();
        plate_main = GameObject.Find("plate_main").GetComponent<plate_main>();

        thisTrans = this.transform;
    }

    // Use this for initialization
    void Start ()
    {
		// On mobile the stored coordinates are parsed from prefsArgs; a missing key or a
		// non-integer string throws here before the readout is drawn.
		if(SystemMaster.isMobile)
        {
            Debug.Log("▼Plate_cover call");
            starplate.data_lat = (int.Parse(SystemMaster.prefsArgs["plani_gio_lat"]));
		    starplate.data_long = (int.Parse(SystemMaster.prefsArgs["plani_gio_long"]));
			
            // 緯度経度表示切り替え
            changeLocateDisp(starplate.data_lat, starplate.data_long);
            // 電光色管理
            colorCheck();
        }
        // changeLocateDisp already picks English sprites but leaves positions alone, so the
        // English layout is applied here; the Japanese layout is already in place from the scene.
        if(SystemMaster.appLang == "en")changeLangageStyle("en");
    }
	
	/// <summary>
	/// Subscribing on every enable and removing in OnDisable keeps handlers from being added twice
	/// across enable cycles.
	/// </summary>
	void OnEnable()
	{
		// Subscribe to TouchScript events
		gesture_trans = GetComponent<TransformGesture>();
		gesture_trans.TransformStarted += TransformStartedHandle;
        gesture_trans.StateChanged += StateChangedHandle;
		gesture_trans.TransformCompleted += TransformCompletedHandle;
		gesture_trans.Cancelled += CancelledHandle;
		
		gesture_tap = GetComponent<TapGesture>();
		gesture_tap.Tapped += tapped2Handler;
	}
	
	void OnDisable()
	{
		UnsubscribeEvent();
	}
	
	/// <summary>
	/// Removing a delegate that is no longer subscribed leaves the event unchanged, so the second
	/// unsubscribe after OnDisable has no effect.
	/// </summary>
	void OnDestroy()
	{
		// Unsubscribe from TouchScript events
		UnsubscribeEvent();
	}
	
	private void UnsubscribeEvent()
	{
		gesture_trans.TransformStarted -= TransformStartedHandle;
		gesture_trans.StateChanged -= StateChangedHandle;
		gesture_trans.TransformCompleted -= TransformCompletedHandle;
		gesture_trans.Cancelled -= CancelledHandle;
		
		gesture_tap.Tapped -= tapped2Handler;
	}
	
	/// <summary>
	/// Aligns plate_main with the cover before any movement is applied.
	/// </summary>
	private void TransformStartedHandle(object sender, EventArgs e)
	{
        plate_main.followCover(thisTrans);
	}

	/// <summary>
	/// Reads the transform as the gesture left it and corrects it, making at most one correction
	/// per update in this order: scale too small, scale too large, x, then y.
	/// </summary>
	private void StateChangedHandle(object sender, EventArgs e)
	{
        // Touch Kaizou
        if(gesture_trans.ActivePointers.Count < touches)thisTrans.position = lockposition;

        touches = gesture_trans.ActivePointers.Count;

        // 移動限界値を調整
        Vector2 limitpoint = chkLimitPos();

        // 拡大限界値
        if(thisTrans.localScale.x < scale_def) 
        {//-Touch Kaizou-
            thisTrans.position = lockposition;
            thisTrans.localScale = new Vector3(scale_def,scale_def,0);
        }else if(thisTrans.localScale.x > scale_max) 
        {//-Touch Kaizou-
            thisTrans.position = lockposition;
            thisTrans.localScale = new Vector3(scale_max,scale_max,0);
        // x座標限界値
        }else if(thisTrans.position.x > limitpoint.x) {
            thisTrans.position = new Vector2(limitpoint.x, thisTrans.position.y);
            lockposition = thisTrans.position;
        }else if(thisTrans.position.x < -limitpoint.x) {
            thisTrans.position = new Vector2(-limitpoint.x, thisTrans.position.y);
            lockposition = thisTrans.position;
        // y座標限界値
        }else if(thisTrans.position.y > limitpoint.y) {
            thisTrans.position = new Vector2(thisTrans.position.x, limitpoint.y);
            lockposition = thisTrans.position;
        }else if(thisTrans.position.y < -limitpoint.y) {
            thisTrans.position = new Vector2(thisTrans.position.x, -limitpoint.y);
            lockposition = thisTrans.position;
        }else
        {
            // Touch保持
            lockposition = thisTrans.position;
            lockscale = thisTrans.localScale;
        }
        // Runs after every branch, so plate_main follows each corrected or accepted state.
        plate_main.followCover(thisTrans);
	}
	
	/// <summary>
	/// Rebases the lock state on the final transform so the next gesture starts from it.
	/// </summary>
	private void TransformCompletedHandle(object sender, EventArgs e)
	{
        resetPropData();
        plate_main.followCover(thisTrans);
	}
	
	/// <summary>
	/// Unlike completion, a cancel only resets the lock state and does not move plate_main.
	/// </summary>
	private void CancelledHandle(object sender, EventArgs e)
	{
        resetPropData();
	}
	
	/// <summary>
	/// A tap does not change the cover here; it only calls starplate.zoomNightSky.
	/// </summary>
	private void tapped2Handler(object sender, EventArgs e)
	{
        starplate.zoomNightSky();
	}

    /// <summary>
    /// Stops the running transform gesture and rebases the lock state on wherever the cover now
    /// sits.
    /// </summary>
    public void cancelTouch()
    {
        gesture_trans.Cancel();

        resetPropData();
    }

    /// <summary>
    /// Base limits come from SystemMaster.screenLimitRateSize, and each axis grows by 1.6 × (scale
    /// / scale_def − 1). With scale_def 0.28, a scale of 0.56 adds 1.6 and scale_max 1.0 adds about
    /// 4.11, while at scale_def the base limits are used unchanged.
    /// </summary>
    Vector2 chkLimitPos()
    {
        // 移動限界値を調整
        Vector2 limitPoint = SystemMaster.screenLimitRateSize;

        // スケールによって調整
        float scaling = (thisTrans.localScale.x / scale_def) - 1;
        scaling *= 1.6f;

        return new Vector2(limitPoint.x + scaling,limitPoint.y + scaling);
    }

    /// <summary>
    /// Applies the same one-axis-per-call clamp as the gesture path, but outside a gesture, then
    /// rebases the lock state and moves plate_main along.
    /// </summary>
    public void chkPlatePos()
    {
        // 移動限界値を調整
        Vector2 coverlimit = chkLimitPos();

        if(thisTrans.position.x > coverlimit.x) {
            thisTrans.position = new Vector2(coverlimit.x, thisTrans.position.y);
        }else if(thisTrans.position.x < -coverlimit.x) {
            thisTrans.position = new Vector2(-coverlimit.x, thisTrans.position.y);
        }else if(thisTrans.position.y > coverlimit.y) {
            thisTrans.position = new Vector2(thisTrans.position.x, coverlimit.y);
        }else if(thisTrans.position.y < -coverlimit.y) {
            thisTrans.position = new Vector2(thisTrans.position.x, -coverlimit.y);
        }

        resetPropData();
        plate_main.followCover(thisTrans);
    }

    /// <summary>
    /// Sets the reference values StateChangedHandle compares against and restores from, so it must
    /// run after any direct move or rescale.
    /// </summary>
    void resetPropData()
    {
        touches = 0;
        lockposition = thisTrans.position;	// travel値保持
        lockscale = thisTrans.localScale;	// 拡大値保持
    }

	/// <summary>
	/// The fixed position and scale_zoom are applied without being checked against chkLimitPos.
	/// </summary>
	public void zoomNightTimePos()
    {
        // 星時計
        thisTrans.position = new Vector3(nightTime_x,nightTime_y,0);
        thisTrans.localScale = new Vector3(scale_zoom,scale_zoom,0);

        resetPropData();
        plate_main.followCover(thisTrans);
    }

    public void zoomNightSkyPos()
    {
        // 日時計
        thisTrans.position = new Vector3(nightSky_x,nightSky_y,0);
        thisTrans.localScale = new Vector3(scale_zoom,scale_zoom,0);

        resetPropData();
        plate_main.followCover(thisTrans);
    }

    /// <summary>
    /// Recentres at the current scale_def, so the result depends on which latitude band set
    /// scale_def.
    /// </summary>
    public void zoomDef()
    {
        Debug.Log("▽zoomDef");
        thisTrans.position = new Vector3(0,0,0);
        thisTrans.localScale = new Vector3(scale_def,scale_def,0);

        resetPropData();
        plate_main.followCover(thisTrans);
    }
    
    /// <summary>
    /// The readout is blue only on mobile while GioService is not running. In English, the latitude
    /// parts stay black even then and only the longitude parts turn blue; in every other case all
    /// parts are black.
    /// </summary>
    private void colorCheck()
    {
        if(SystemMaster.isMobile && !GioService.isRunning)
        {
            if(SystemMaster.appLang == "en")
            {
                img_lat_info.color  = blackdisp;
                img_lat_num2.color  = blackdisp;
                img_lat_num1.color  = blackdisp;
                img_lat_do.color    = blackdisp;
            }else
            {
                img_lat_info.color  = bluedisp;
                img_lat_num2.color  = bluedisp;
                img_lat_num1.color  = bluedisp;
                img_lat_do.color    = bluedisp;
            }
            img_long_info.color = bluedisp;
            img_long_num3.color = bluedisp;
            img_long_num2.color = bluedisp;
            img_long_num1.color = bluedisp;
            img_long_do.color   = bluedisp;
        }else
        {
            img_lat_info.color  = blackdisp;
            img_lat_num2.color  = blackdisp;
            img_lat_num1.color  = blackdisp;
            img_lat_do.color    = blackdisp;
            img_long_info.color = blackdisp;
            img_long_num3.color = blackdisp;
            img_long_num2.color = blackdisp;
            img_long_num1.color = blackdisp;
            img_long_do.color   = blackdisp;
        }
    }

    /// <summary>
    /// For example, 36.2 gives 35 and 50 gives 45. A NaN input matches no branch and returns 0.
    /// </summary>
    public int targetLatCheck(float LAT)
    {
        int retValue = 0;
        // Each band is the nearest multiple of 5 within 25..45, a half such as 27.5 going up.
        // The bands meet, so a value such as 27.45 or 32.45 falls in the lower one. Negative
        // latitudes return 25.
        if(LAT < 27.5f)
        {
            retValue = 25;
        }else if(LAT < 32.5f)
        {
            retValue = 30;
        }else if(LAT < 37.5f)
        {
            retValue = 35;
        }else if(LAT < 42.5f)
        {
            retValue = 40;
        }else if(42.5f <= LAT)
        {
            retValue = 45;
        }
        Debug.Log("\t▽targetLatCheck return : " + retValue);
        return retValue;
    }

    /// 緯度、経度表示変更
    public void changeLocateDisp(float LAT, float LONG)
    {
        Debug.Log("\t▽changeLocateDisp LAT:"+LAT + " LONG:" + LONG);

        // 英語対応
        string langStr = "";
        if (SystemMaster.appLang == "en") langStr = "_E";

        // 5°ごとの値に丸める
        LAT = targetLatCheck(LAT);
        LONG = (int)System.Math.Round(LONG, System.MidpointRounding.AwayFromZero);
        Debug.Log("\t\t round Decimal LAT:"+LAT + " LONG:" + LONG);

        // ------ cover更新 ------ //
        if (cover_Lat != LAT)
        {
            SpriteRenderer spr_cover = GameObject.Find("cover_spr").GetComponent<SpriteRenderer>();
            SpriteRenderer spr_scale = GameObject.Find("scale_spr").GetComponent<SpriteRenderer>();
            SpriteRenderer spr_star = GameObject.Find("star_spr").GetComponent<SpriteRenderer>();
            Transform disp_latlong = GameObject.Find("disp_latlong").transform;

            // An appLang other than "ja" or "en" matches no case, so no art changes while
            // cover_Lat is still updated to the new band.
            switch(SystemMaster.appLang)
            {
                case "ja":
                    spr_cover.sprite = Resources.Load<Sprite>("plate_cover_n" + LAT.ToString());
                    // This sets the label height for the 35 to 45 bands. The low-latitude branch
                    // below sets 3.87 when it changes to the low art, and 25 and 30 keep it.
                    if(LAT == 35.0f)disp_latlong.localPosition = new Vector3(0f,3.52f,0f);
                    else if(LAT == 40.0f)disp_latlong.localPosition = new Vector3(0f,3.65f,0f);
                    else if(LAT == 45.0f)disp_latlong.localPosition = new Vector3(0f,3.90f,0f);

                    // 25,30
                    if(LAT == 25.0f || LAT == 30.0f)
                    {
                        // 既に更新されていたら何もしない
                        if(scale_def == scale_lowlat)break;
                        disp_latlong.localPosition = new Vector3(0f,3.87f,0f);
                        disp_latlong.localScale = new Vector3(1.10f,1.10f,1.10f);
                        spr_star.sprite = Resources.Load<Sprite>("plate_main_star_137_low");
                        spr_scale.sprite = Resources.Load<Sprite>("plate_main_scale_low");
                        starplate.RePlaceMarker("30");
                        scale_def = scale_lowlat;
                        // Scaling the current transform by the ratio keeps the zoom relative to
                        // scale_def. For example, 0.56 (twice 0.28) becomes about 0.509, twice
                        // 0.2545.
                        thisTrans.localScale = thisTrans.localScale * (scale_lowlat / scale_normallat);
                        plate_main.followCover(thisTrans);
                    // 35,40,45
                    }else if(LAT == 35.0f || LAT == 40.0f || LAT == 45.0f)
                    {
                        // 既に更新されていたら何もしない
                        if(scale_def == scale_normallat)break;
                        disp_latlong.localScale = new Vector3(1.00f,1.00f,1.00f);
                        spr_star.sprite = Resources.Load<Sprite>("plate_main_star_137");
                        spr_scale.sprite = Resources.Load<Sprite>("plate_main_scale");
                        starplate.RePlaceMarker("35");
                        scale_def = scale_normallat;
                        thisTrans.localScale = thisTrans.localScale * (scale_normallat / scale_lowlat);
                        plate_main.followCover(thisTrans);
                    }
                    break;

                case "en":
                    // English always uses the 35 cover and the normal layout whatever the band,
                    // and rescales the plate only when the low-latitude scale was active.
                    spr_cover.sprite = Resources.Load<Sprite>("plate_cover_n35_E");
                    
                    disp_latlong.localPosition = new Vector3(0f,3.52f,0f);
                    disp_latlong.localScale = new Vector3(1.00f,1.00f,1.00f);
                    spr_star.sprite = Resources.Load<Sprite>("plate_main_star_137");
                    spr_scale.sprite = Resources.Load<Sprite>("plate_main_scale");
                    starplate.RePlaceMarker("35");
                    if(scale_def != scale_normallat)
                    {
                        thisTrans.localScale = thisTrans.localScale * (scale_normallat / scale_lowlat);
                        plate_main.followCover(thisTrans);
                    }
                    scale_def = scale_normallat;
                    break;
            }
            cover_Lat = (int)LAT;
        }
        // ------ 条件作り ------ //
        if(LAT >= 0) img_lat_info.sprite  = dispSp_dic["sp_dir_n" + langStr];
        else
        {
            img_lat_info.sprite  = dispSp_dic["sp_dir_s" + langStr];
            LAT = (LAT * -1); 
        }
        if(LONG >= 0) img_long_info.sprite = dispSp_dic["sp_dir_e" + langStr];
        else
        {
            img_long_info.sprite = dispSp_dic["sp_dir_w" + langStr];
            LONG = (LONG * -1); 
        }

        // Digits are split into per-digit sprites, with "n" blanks for missing leading places. For
        // example, LONG 139 gives 9, 3, 1, and LONG 5 gives 5, n, n. A string of any other length
        // leaves the parts empty, and the lookups below then throw KeyNotFoundException.
        string lat_int = LAT.ToString();
        string lat_int_num1 = "";
        string lat_int_num2 = "";
        if(lat_int.Length == 2)
        {
            lat_int_num1 = lat_int.Substring(1, 1);
            lat_int_num2 = lat_int.Substring(0, 1);
        }else if(lat_int.Length == 1)
        {
            lat_int_num1 = lat_int.Substring(0, 1);
            lat_int_num2 = "n";
        }

        string long_int = LONG.ToString();
        string long_int_num1 = "";
        string long_int_num2 = "";
        string long_int_num3 = "";
        if(long_int.Length == 3)
        {
            long_int_num1 = long_int.Substring(2, 1);
            long_int_num2 = long_int.Substring(1, 1);
            long_int_num3 = long_int.Substring(0, 1);
        }else if(long_int.Length == 2)
        {
            long_int_num1 = long_int.Substring(1, 1);
            long_int_num2 = long_int.Substring(0, 1);
            long_int_num3 = "n";
        }else if(long_int.Length == 1)
        {
            long_int_num1 = long_int.Substring(0, 1);
            long_int_num2 = "n";
            long_int_num3 = "n";
        }

        // ------ 数値更新 ------ //
        img_lat_num1.sprite = dispSp_dic[lat_int_num1 + langStr];
        img_lat_num2.sprite = dispSp_dic[lat_int_num2 + langStr];
        img_long_num1.sprite = dispSp_dic[long_int_num1 + langStr];
        img_long_num2.sprite = dispSp_dic[long_int_num2 + langStr];
        img_long_num3.sprite = dispSp_dic[long_int_num3 + langStr];

        // 電光色チェック
        colorCheck();

    }

    //============================
    // EventFunctions
    //============================
    public void changeLangageStyle(string LANGSTR)
    {
        // ------ Status Template Default: JPN ------ //
        string langStr = ""; 
        if(LANGSTR == "en") langStr = "_E";

        // ----- Sprites Update ----- //
        img_lat_info.sprite  = dispSp_dic["sp_dir_" + img_lat_info.sprite.name.Substring(4,1) + langStr];
        img_lat_num2.sprite  = dispSp_dic[img_lat_num2.sprite.name.Substring(5,1) + langStr];
        img_lat_num1.sprite  = dispSp_dic[img_lat_num1.sprite.name.Substring(5,1) + langStr];
        img_long_info.sprite  = dispSp_dic["sp_dir_" + img_long_info.sprite.name.Substring(4,1) + langStr];
        img_long_num3.sprite  = dispSp_dic[img_long_num3.sprite.name.Substring(5,1) + langStr];
        img_long_num2.sprite  = dispSp_dic[img_long_num2.sprite.name.Substring(5,1) + langStr];
        img_long_num1.sprite  = dispSp_dic[img_long_num1.sprite.name.Substring(5,1) + langStr];
        // The degree sign is reset from the dictionary and not from the current name, since it is
        // the same symbol in every state.
        img_lat_do.sprite  = dispSp_dic["sp_do" + langStr];
        img_long_do.sprite  = dispSp_dic["sp_do" + langStr];

        // ----- Sprites Position Update ----- //
        lat_info.transform.localPosition = dispPos_dic["lat_info" + langStr];
        lat_num2.transform.localPosition = dispPos_dic["lat_num2" + langStr];
        lat_num1.transform.localPosition = dispPos_dic["lat_num1" + langStr];
        long_info.transform.localPosition = dispPos_dic["long_info" + langStr];
        long_num3.transform.localPosition = dispPos_dic["long_num3" + langStr];
        long_num2.transform.localPosition = dispPos_dic["long_num2" + langStr];
        long_num1.transform.localPosition = dispPos_dic["long_num1" + langStr];
        lat_do.transform.localPosition = dispPos_dic["lat_do" + langStr];
        long_do.transform.localPosition = dispPos_dic["long_do" + langStr];

        // 電光色チェック
        colorCheck();

        SpriteRenderer spr_cover = GameObject.Find("cover_spr").GetComponent<SpriteRenderer>();

        // Only the cover art is reloaded here. Star and scale art, scale_def and the plate's scale
        // are left as changeLocateDisp last set them, and a language other than these two leaves
        // the cover unchanged.
        switch(LANGSTR)
        {
            case "ja":
				spr_cover.sprite = Resources.Load<Sprite>("plate_cover_n" + cover_Lat.ToString());
			break;

            case "en":
				spr_cover.sprite = Resources.Load<Sprite>("plate_cover_n35_E");
			break;
        }
    }

    /// <summary>
    /// Alternates between two states on each call. The first forces the normal default scale and
    /// recentres; the next restores the default scale for the current cover_Lat band and recentres.
    /// Any other cover_Lat only flips the flag.
    /// </summary>
    public void Plate_size_test(){
        if(reset_scale_flg)
        {
            reset_scale_flg = false;
            // スケール値変更
            scale_def = scale_normallat;
            // 適正位置
            zoomDef();
        }else
        {
            reset_scale_flg = true;
            switch(cover_Lat)
            {
                case 25:
                case 30:
                    scale_def = scale_lowlat;
                    // 適正位置
                    zoomDef();
                break;

                case 35:
                case 40:
                case 45:
                    scale_def = scale_normallat;
                    // 適正位置
                    zoomDef();
                break;
            }
        }
    }
}
