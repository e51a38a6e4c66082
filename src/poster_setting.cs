/*
 * Drives the settings panel. Awake reads the saved latitude, longitude, planet and location states
 * from SystemMaster.prefsArgs and sets the switches from them. It greys and locks the latitude and
 * longitude selectors as the location service and switch require, and focuses the longitude list
 * on the saved value. Each user change (switch, latitude toggle, scroller or circular list)
 * updates the static inLat/inLon and forwards them to SystemMaster through changeProper,
 * changeGioService or changeAreaList. English mode pins latitude to 35 and hides the QR element.
 * Prefs are saved when the panel is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using AirFishLab.ScrollingList;

public class poster_setting : MonoBehaviour
{

  /// <summary>
  /// Static, so it is shared by all instances and reassigned by each Awake.
  /// </summary>
  private static SystemMaster SystemMaster;
	private bool rescale_flg;


	/// <summary>
	/// Label key to Text component; filled in Awake and used by changeLangageStyle.
	/// </summary>
	private Dictionary<string, Text> textTex_dic;

	/// <summary>
	/// Japanese strings are stored under the label key, and English ones under the same key plus
	/// "_E".
	/// </summary>
	private Dictionary<string, string> textStr_dic;

	[SerializeField]
	protected UIWidgets.Switch Switch_proper;
	[SerializeField]
	protected UIWidgets.Switch Switch_location;
	
	[SerializeField]
	protected UIWidgets.DateScroller DateScroller_Lat;

	[SerializeField]
	protected UIWidgets.DateScroller DateScroller_Long;

	//緯度
	[SerializeField]
	protected GameObject select_LAT_obj;

	//経度
	[SerializeField]
	protected GameObject select_LONG_obj;
  //経度リスト大周り
	[SerializeField]
	private CircularScrollingList CSL_LONG_List;

	//保存された値、現在の値
	private static int inLat;
	/// <summary>
	/// Static, so the current latitude and longitude persist between panel instances; inLat is kept
	/// snapped to a band by targetLatCheck.
	/// </summary>
	private static int inLon;

	public bool listSelect_flg = false;

	plate_cover plate_cover;

	private bool FIRSTTIME;

	/// <summary>
	/// Saves prefs before unloading assets, so closing the panel keeps the changes made in it.
	/// </summary>
	void OnDestroy(){
		SystemMaster.callSavePrefs ();
		Resources.UnloadUnusedAssets ();
	}


	void Awake()
	{
		// Overwrite reference resolution, forcing cloned version of canvas to scale properly
		// to match the device size. 
		GetComponent<CanvasScaler>().referenceResolution = GameObject.Find("Canvas").GetComponent<CanvasScaler>().referenceResolution;

		SystemMaster = GameObject.Find("SystemMaster").GetComponent<SystemMaster>();

		// int.Parse throws a FormatException if a stored value is not an integer.
		inLat = int.Parse(SystemMaster.prefsArgs["plani_gio_lat"]);
		inLon = int.Parse(SystemMaster.prefsArgs["plani_gio_long"]);

		this.plate_cover = GameObject.Find ("plate_cover").GetComponent<plate_cover> ();
		inLat = plate_cover.targetLatCheck (inLat);


		if (SystemMaster.prefsArgs["plani_planet_state"] == "on") {
			Switch_proper.SetStatus (true, false);
		} else {
			Switch_proper.SetStatus(false, false);
		}

		// If gio_standby is false, the location switch shows the saved state but is greyed and
		// locked. If it is true and the saved state is "on", the selectors are locked instead, and
		// the longitude one also stops taking raycasts.
		if (!GameObject.Find ("SystemMaster").GetComponent<GioService> ().gio_standby) {
			if (SystemMaster.prefsArgs["plani_gio_state"] == "on") {
				Switch_location.SetStatus (true, false);
			}else {
				Switch_location.SetStatus(false, false);
			}
			Switch_location.GetComponent<CanvasGroup> ().alpha = .5f;
			Switch_location.GetComponent<CanvasGroup> ().interactable = false;
		}else{

			if (SystemMaster.prefsArgs ["plani_gio_state"] == "on") {
				Switch_location.SetStatus (true, false);
				select_LAT_obj.GetComponent<CanvasGroup> ().alpha = .5f;
				select_LAT_obj.GetComponent<CanvasGroup> ().interactable = false;
				select_LONG_obj.GetComponent<CanvasGroup> ().alpha = .5f;
				select_LONG_obj.GetComponent<CanvasGroup> ().interactable = false;
				select_LONG_obj.GetComponent<CanvasGroup> ().blocksRaycasts = false;
			} else {
				Switch_location.SetStatus(false, false);
			}
		}

      ListSetting config = CSL_LONG_List.ListSetting;
      CSL_LONG_Bank bank = (CSL_LONG_Bank)CSL_LONG_List.ListBank;

		// Starts the circular list on the entry whose content is the saved longitude.
		config.SetInitFocusingContentID(bank.GetContentID(inLon));

			
			textTex_dic = new Dictionary<string, Text> ();
			textTex_dic.Add ("Text_Scroller_Lat", GameObject.Find ("Text_Scroller_Lat").GetComponent<Text> ());
			textTex_dic.Add ("Text_Scroller_Long", GameObject.Find ("Text_Scroller_Long").GetComponent<Text> ());

			textStr_dic = new Dictionary<string, string> ();
			textStr_dic.Add ("Text_Scroller_Lat", "北緯");
			textStr_dic.Add ("Text_Scroller_Long", "東経");
			textStr_dic.Add ("Text_appname", Application.productName);

			textStr_dic.Add ("Text_Scroller_Lat_E", "N");
			textStr_dic.Add ("Text_Scroller_Long_E", "E");
			textStr_dic.Add ("Text_appname_E", "Planisphere");

			GameObject.Find ("Text_version").GetComponent<Text> ().text = Application.productName + "  v" + Application.version;

			// Layout is applied before the language style, which then overrides the version text
			// and the latitude lock.
			changeLotatePos (SystemMaster.deviceRotation_str);

			if (SystemMaster.appLang == "en") {
				changeLangageStyle ("en");

			}


	}



  // Update is called once per frame
  void Update()
  {
    // Awake already copied the Canvas resolution, so the panel normally becomes visible on its
    // first Update unless the Canvas value changes in between.
    if (!rescale_flg)
    {
      if (GetComponent<CanvasScaler>().referenceResolution == GameObject.Find("Canvas").GetComponent<CanvasScaler>().referenceResolution)
      {
        rescale_flg = true;

        GetComponent<CanvasGroup>().alpha = 1;
      }


    }
  }

	public void changeSwitchProper(){

		string STATE = "";

		if (Switch_proper.IsOn) {
			STATE = "on";
		} else {
			STATE = "off";
		}

		SystemMaster.changeProper (STATE);
	}

	/// <summary>
	/// Turning the switch on locks both selectors. Turning it off unlocks longitude, and unlocks
	/// latitude only outside English, where latitude stays fixed. In both cases the current pair
	/// goes to changeGioService.
	/// </summary>
	public void changeSwitchLocate(){

		string STATE = "";

		if (Switch_location.IsOn) {
			STATE = "on";
			select_LAT_obj.GetComponent<CanvasGroup> ().alpha = .5f;
			select_LAT_obj.GetComponent<CanvasGroup> ().interactable = false;

			select_LONG_obj.GetComponent<CanvasGroup> ().alpha = .5f;
			select_LONG_obj.GetComponent<CanvasGroup> ().interactable = false;
			select_LONG_obj.GetComponent<CanvasGroup> ().blocksRaycasts = false;
		} else {
			STATE = "off";
			if( SystemMaster.appLang != "en"){
			select_LAT_obj.GetComponent<CanvasGroup> ().alpha = 1;
			select_LAT_obj.GetComponent<CanvasGroup> ().interactable = true;
			}

			select_LONG_obj.GetComponent<CanvasGroup> ().alpha = 1;
			select_LONG_obj.GetComponent<CanvasGroup> ().interactable = true;
			select_LONG_obj.GetComponent<CanvasGroup> ().blocksRaycasts = true;

			// Re-snaps the latitude to a band before it is handed back for manual use.
			inLat = plate_cover.targetLatCheck (inLat);


		}

		SystemMaster.changeGioService (STATE, inLat , inLon);
	}



	//scroller Lat/Long changed
	private void manualSet(){
		Debug.Log ("\tmanualSet" + inLat.ToString () + " " + inLon.ToString ());

		// Every scroller, toggle or list change is sent as a "manual" area with the current pair.
		SystemMaster.changeAreaList ("manual", inLat , inLon);

	}

	public void ChangeToggleLAT( Toggle tog ){

		// Only a toggle that is turned on and interactable counts. The value is the name's suffix
		// after the last "_", so "Toggle_35" gives 35, and a non-numeric suffix throws.
		if (tog.isOn && tog.interactable == true) {

			inLat = System.Convert.ToInt32 ( tog.name.Substring (tog.name.LastIndexOf ("_") + 1) );
			manualSet ();
		}
	}

	//緯度・経度ホイールの変更 (値は Year)
	public void changeDateScroller_Lat(){
		// The wheels carry the value in Date.Year; latitude is snapped to a band, and longitude is
		// taken as is.
		inLat = plate_cover.targetLatCheck (DateScroller_Lat.Date.Year);
		manualSet ();
	}

	public void changeDateScroller_Long(){
		inLon = DateScroller_Long.Date.Year;
		manualSet ();
	}


    public void OnFocusingBoxChanged(ListBox prevFocusingBox, ListBox curFocusingBox) {
        Debug.Log("  scroll focus " + ((CSL_ListItem)curFocusingBox).Content.ToString());
    }

    // 経度スクロールの変更処理
    public void ChangeCSLLONG( ) {

        // The focused box's Content is the longitude value.
        CSL_ListItem item = (CSL_ListItem) CSL_LONG_List.GetFocusingBox();
        int itemLong = item.Content;

        Debug.Log("CSL Moved : " + itemLong.ToString () + " " + item.ContentID.ToString ());
        inLon = itemLong;

        manualSet();

    }


	//中 link btn push
	public void linkBtnDw(){
		Application.OpenURL ("http://www.starchart-info.example/study/astro/hayami.html");
	}

	public void changeLotatePos(string LOTATESTR){

		GameObject panels = GameObject.Find ("panels");
		GameObject QR = GameObject.Find ("QR");
		GameObject set_QR_info = GameObject.Find ("set_QR_info");
		GameObject Text_version = GameObject.Find ("Text_version");

		// Only "portlate" and "landscape" move the panels; any other string leaves them in place,
		// but the version text is still placed.
		switch (LOTATESTR) {

		case "portlate":

			panels.GetComponent<RectTransform>().localPosition = new Vector2 (0, 120);
			QR.GetComponent<RectTransform>().localPosition = new Vector2 (90, -230);
			set_QR_info.GetComponent<RectTransform>().localPosition = new Vector2 (-260, 0);

			break;
		case "landscape":
			panels.GetComponent<RectTransform>().localPosition = new Vector2 (-130, -57);
			QR.GetComponent<RectTransform>().localPosition = new Vector2 (330, -50);
			set_QR_info.GetComponent<RectTransform>().localPosition = new Vector2 (0, 210);

			break;
		}
		// A positive safeArea.yMin means a bottom inset, so the version text sits at the anchor;
		// otherwise it is lifted by 10.
		if (Screen.safeArea.yMin > 0)
		{
			Text_version.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
		}
		else
		{
			Text_version.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 10);

		}
	}

	public void changeLangageStyle( string LANGSTR ){
		string self_Append="";
		if (LANGSTR == "en") {
			self_Append = "_E";
		}
		textTex_dic ["Text_Scroller_Lat"].text = textStr_dic ["Text_Scroller_Lat" + self_Append];
		textTex_dic ["Text_Scroller_Long"].text = textStr_dic ["Text_Scroller_Long" + self_Append];
		GameObject.Find ("Text_version").GetComponent<Text> ().text = textStr_dic ["Text_appname" + self_Append] + "  v" + Application.version;

		GameObject.Find ("set_planets").GetComponent<langImage> ().switchImage (LANGSTR);
		GameObject.Find ("set_lang_longi").GetComponent<langImage> ().switchImage (LANGSTR);
		GameObject.Find ("set_auto").GetComponent<langImage> ().switchImage (LANGSTR);
		GameObject.Find ("set_manual").GetComponent<langImage> ().switchImage (LANGSTR);
		GameObject.Find ("set_color_info").GetComponent<langImage> ().switchImage (LANGSTR);
		GameObject.Find ("setting_note_1").GetComponent<langImage> ().switchImage (LANGSTR);

		GameObject QR = GameObject.Find ("QR");


		switch( LANGSTR ){
			case "ja":
				QR.GetComponent<CanvasGroup> ().alpha = 1;

				break;
			case "en":
				QR.GetComponent<CanvasGroup> ().alpha = 0;
				break;
		}

		// English pins latitude to 35, checks Toggle_35 and locks the latitude selector. The early
		// return skips the gio_standby unlock below.
		if (LANGSTR == "en") {

				if (inLat != 35) {
					inLat = 35;
				}
			GameObject.Find("Toggle_35").GetComponent<Toggle>().isOn = true;
			select_LAT_obj.GetComponent<CanvasGroup> ().alpha = .5f;
			select_LAT_obj.GetComponent<CanvasGroup> ().interactable = false;
			return;

		} else {
					if (!Switch_location.IsOn) {
						select_LAT_obj.GetComponent<CanvasGroup> ().alpha = 1;
						select_LAT_obj.GetComponent<CanvasGroup> ().interactable = true;
					}
		}

		// In Japanese, while the location service is not on standby, latitude is unlocked whatever
		// the switch state.
		if (!GameObject.Find ("SystemMaster").GetComponent<GioService> ().gio_standby) {
					select_LAT_obj.GetComponent<CanvasGroup> ().alpha = 1;
					select_LAT_obj.GetComponent<CanvasGroup> ().interactable = true;
		}


	}

	//ui表示の更新 || ui操作の課題 || GIO ON
	public void switchGioServiceState(bool BOOL){
		Debug.Log("\t▽switchGioServiceState:" + BOOL.ToString());

		// When the service becomes available, the switch is enabled and the selectors follow it.
		// When it does not, the switch is locked and both selectors are unlocked for manual entry.
		if (BOOL) {
			Switch_location.GetComponent<CanvasGroup> ().alpha = 1;
			Switch_location.GetComponent<CanvasGroup> ().interactable = true;
			if (Switch_location.IsOn) {
          select_LAT_obj.GetComponent<CanvasGroup> ().alpha = .5f;
          select_LAT_obj.GetComponent<CanvasGroup> ().interactable = false;
          select_LONG_obj.GetComponent<CanvasGroup> ().alpha = .5f;
					select_LONG_obj.GetComponent<CanvasGroup> ().interactable = false;
					select_LONG_obj.GetComponent<CanvasGroup> ().blocksRaycasts = false;
			} else {
          select_LAT_obj.GetComponent<CanvasGroup> ().alpha = 1;
          select_LAT_obj.GetComponent<CanvasGroup> ().interactable = true;
          select_LONG_obj.GetComponent<CanvasGroup> ().alpha = 1f;
          select_LONG_obj.GetComponent<CanvasGroup> ().interactable = true;
          select_LONG_obj.GetComponent<CanvasGroup> ().blocksRaycasts = true;
			}
			
		} else {
        Switch_location.GetComponent<CanvasGroup> ().alpha = .5f;
		    Switch_location.GetComponent<CanvasGroup> ().interactable = false;
        select_LAT_obj.GetComponent<CanvasGroup> ().alpha = 1f;
        select_LAT_obj.GetComponent<CanvasGroup> ().interactable = true;
        select_LONG_obj.GetComponent<CanvasGroup> ().alpha = 1f;
        select_LONG_obj.GetComponent<CanvasGroup> ().interactable = true;
        select_LONG_obj.GetComponent<CanvasGroup> ().blocksRaycasts = true;
		}

	}

}
