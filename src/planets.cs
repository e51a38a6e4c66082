/*
 * Places seven scene objects (SUN, MOO, MER, VEN, MAR, JUP, SAT) from a table of daily positions
 * that is read once from a text resource. Awake loads the table into a dictionary keyed by date,
 * finds the objects, sets their draw order and passes the table's first and last dates to the
 * clock as its limits. planetaryPosition handles each time change: it maps the time to a day key,
 * skips work when that day is already shown, and otherwise calls movePlanets, which turns each
 * body's ra and dec into a rotation and an offset. Start and stateAct show or hide all seven
 * together, and changeLangageStyle swaps their sprites by language.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class planets : MonoBehaviour {

	/// <summary>
	/// Holds whether the seven objects are currently active; stateAct compares against it, so it
	/// must change whenever their active state does.
	/// </summary>
	public bool visible_flag = true;

	SystemMaster SystemMaster;
	/// <summary>
	/// Maps a day key in "yyyy-MM-dd" form to a map from three-letter body code to that body's
	/// values for the day.
	/// </summary>
	Dictionary<String, Dictionary<string, planet>> planetary_motion_dic;
	/// <summary>
	/// Set from the first and last header dates in the resource; they clamp out-of-range days and
	/// set the clock's limits.
	/// </summary>
	DateTime planetary_motion_start,planetary_motion_end;
	/// <summary>
	/// Day key of the positions last applied. It is static, so every instance of the class and
	/// every later scene load shares it.
	/// </summary>
	public static String planetary_day;
	GameObject SUN, MOO, MER, VEN, MAR, JUP, SAT;

	void Awake () {
		// Must run before the clock limits below, which read planetary_motion_start and
		// planetary_motion_end.
		loadPlanetaryData ();
		SUN = GameObject.Find ("SUN");
		MOO = GameObject.Find ("MOO");
		MER = GameObject.Find ("MER");
		VEN = GameObject.Find ("VEN");
		MAR = GameObject.Find ("MAR");
		JUP = GameObject.Find ("JUP");
		SAT = GameObject.Find ("SAT");

		Vector3 De =transform.eulerAngles;
		De.z=192.25f;
		transform.eulerAngles=De;
		// A higher sortingOrder draws on top, so SUN covers MOO, then VEN, JUP, MAR, SAT, and MER
		// is drawn beneath the rest.
		SUN.transform.GetChild (0).gameObject.GetComponent<Renderer> ().sortingOrder=6;
		MOO.transform.GetChild (0).gameObject.GetComponent<Renderer> ().sortingOrder=5;
		VEN.transform.GetChild (0).gameObject.GetComponent<Renderer> ().sortingOrder=4;
		JUP.transform.GetChild (0).gameObject.GetComponent<Renderer> ().sortingOrder=3;
		MAR.transform.GetChild (0).gameObject.GetComponent<Renderer> ().sortingOrder=2;
		SAT.transform.GetChild (0).gameObject.GetComponent<Renderer> ().sortingOrder=1;
		MER.transform.GetChild (0).gameObject.GetComponent<Renderer> ().sortingOrder=0;
		
		SystemMaster = GameObject.Find ("SystemMaster").GetComponent<SystemMaster>();
		clockmaster clockmaster = GameObject.Find ("clockdisp").GetComponent<clockmaster> ();
		// The future limit is widened to 23:59:59 of the last table day and the past limit to
		// 00:00:00 of the first, so whole days are covered at both ends.
		clockmaster.Limit_future = new DateTime (planetary_motion_end.Year, planetary_motion_end.Month, planetary_motion_end.Day, 23, 59,59);
		clockmaster.Limit_past = new DateTime (planetary_motion_start.Year, planetary_motion_start.Month, planetary_motion_start.Day, 0,0,0);

		if (!SystemMaster.isMobile) {
			GameObject.Find ("stepper").GetComponent<digit_stepper> ().chkStepper ("both");
		}
		if (SystemMaster.appLang == "en") {
			changeLangageStyle ("en");
		}
	}



	void Start () {
		// Start runs after Awake, so SystemMaster is already set here. Only "off" hides anything;
		// any other stored value leaves the objects visible.
		if (SystemMaster.prefsArgs ["plani_planet_state"] == "off") {
			visible_flag = false;
			SUN.SetActive (false);
			MOO.SetActive (false);
			MER.SetActive (false);
			VEN.SetActive (false);
			MAR.SetActive (false);
			JUP.SetActive (false);
			SAT.SetActive (false);
		}
	}


	/// <summary>
	/// Only calls movePlanets when the day key differs from planetary_day, which keeps repeated
	/// calls within the same day cheap.
	/// </summary>
	public void planetaryPosition (DateTime DATETIME) {
		String PLDAY=planetaryDayCal (DATETIME);
		if (planetary_day != PLDAY) {
			if (planetary_motion_dic.ContainsKey (PLDAY)) {
				movePlanets (PLDAY);
			} else {
				// On non-mobile builds a day outside the table is clamped to its first or last
				// day. A missing day that falls inside the range takes neither branch and leaves
				// the bodies unchanged.
				if (!SystemMaster.isMobile) {
					if (DateTime.Parse (PLDAY) < planetary_motion_start) {
						if (planetary_day != planetary_motion_start.ToString ("yyyy-MM-dd")) {
							movePlanets (planetary_motion_start.ToString ("yyyy-MM-dd"));
						}
					} else if (DateTime.Parse(PLDAY)>planetary_motion_end) {
						if (planetary_day != planetary_motion_end.ToString ("yyyy-MM-dd")) {
							movePlanets (planetary_motion_end.ToString ("yyyy-MM-dd"));
						}
					}
				} else {
						// Storing a key that can never match a real day makes the next in-range
						// day differ from planetary_day, so that day will move the bodies.
						planetary_day="planetary data none!";
				}
			}
		}
	}

	
	/// <summary>
	/// Throws KeyNotFoundException if DATEStr or any of the seven codes is absent, so callers pass
	/// only keys that exist in planetary_motion_dic.
	/// </summary>
	public void movePlanets (String DATEStr) {
		Debug.Log ("\t\t▽movePlanets: " + DATEStr);
		planetary_day = DATEStr;

		Dictionary<string, planet> day_planets = planetary_motion_dic [DATEStr];
		movePlanet (SUN, day_planets ["SUN"].ra, day_planets ["SUN"].dec);
		movePlanet (MOO, day_planets ["MOO"].ra, day_planets ["MOO"].dec);
		movePlanet (MER, day_planets ["MER"].ra, day_planets ["MER"].dec);
		movePlanet (VEN, day_planets ["VEN"].ra, day_planets ["VEN"].dec);
		movePlanet (MAR, day_planets ["MAR"].ra, day_planets ["MAR"].dec);
		movePlanet (JUP, day_planets ["JUP"].ra, day_planets ["JUP"].dec);
		movePlanet (SAT, day_planets ["SAT"].ra, day_planets ["SAT"].dec);
	}
	
	/// <summary>
	/// The parent's z rotation is set to 90 - RA, and the child is moved along the parent's y by
	/// 5.26 * (1 - DEC/90). Tracing RA 0 gives z 90 and RA 90 gives z 0; DEC 0 gives y 5.26, DEC 90
	/// gives y 0 and DEC -90 gives y 10.52.
	/// </summary>
	void movePlanet (GameObject PLANETOBJ,float RA,float DEC){
		float Rise_Y = 5.26f;
		GameObject MOVER = PLANETOBJ.transform.GetChild (0).gameObject ;

		// x and y are read from the world euler angles and written back as a local rotation, so
		// only z comes from the data.
		Vector3 De = PLANETOBJ.transform.eulerAngles;
		Vector3 Dlp =Vector3.zero;

		De.z = -RA + 90;
		Dlp.y=Rise_Y-Rise_Y*DEC/90;

		MOVER.transform.localPosition=Dlp;
		PLANETOBJ.transform.localRotation = Quaternion.Euler(De);
	}

	/// <summary>
	/// Times before 09:00 belong to the previous day. Tracing the code, 08:59 on day D gives the
	/// key for D-1, and 09:00 on day D gives the key for D.
	/// </summary>
	String planetaryDayCal (DateTime DATETIME) {
		DateTime planetary_day_dt = DATETIME;
		if (planetary_day_dt.Hour < 9) {
			planetary_day_dt = planetary_day_dt.AddDays (-1);
		}
		return planetary_day_dt.ToString ("yyyy-MM-dd");
	}

	/// <summary>
	/// Does nothing when STATE already matches visible_flag, so the preference is written only on a
	/// real change.
	/// </summary>
	public void stateAct(bool STATE){
		if (!(visible_flag == STATE)) {
			if (STATE) {
				visible_flag = true;
				SUN.SetActive (true);
				MOO.SetActive (true);
				MER.SetActive (true);
				VEN.SetActive (true);
				MAR.SetActive (true);
				JUP.SetActive (true);
				SAT.SetActive (true);
				SystemMaster.prefsChange ("plani_planet_state","on", true);
			} else {
				visible_flag = false;
				SUN.SetActive (false);
				MOO.SetActive (false);
				MER.SetActive (false);
				VEN.SetActive (false);
				MAR.SetActive (false);
				JUP.SetActive (false);
				SAT.SetActive (false);
				SystemMaster.prefsChange ("plani_planet_state", "off", true);
			}
		}
	}
	
	/// <summary>
	/// Each record is a header line starting with "UTC", with its date in characters 5 to 14,
	/// followed by exactly seven body lines. On each body line the code is in characters 0 to 2, ra
	/// in characters 21 to 26 and dec in characters 44 to 49, all parsed with invariant culture.
	/// </summary>
	void loadPlanetaryData () {
	
		TextAsset load_src = Resources.Load("2018-28", typeof(TextAsset)) as TextAsset;
		String[] lines = load_src.text.Split('\n');
		int linesNum = lines.Length;
		planetary_motion_dic = new Dictionary<string,Dictionary<string, planet>> ();
		for (int count = 0; count < linesNum; count++) {
			String lineStr = lines [count];
			if (lineStr != "") {			
				if (lineStr.Substring (0, 3) == "UTC") {
					String strDATE = lineStr.Substring (5, 10);
					// Only a header on the very first line sets the start; each later header
					// overwrites the end, so the end becomes the last header's date.
					if (count == 0) {
						planetary_motion_start = DateTime.Parse (strDATE);
					} else {
						planetary_motion_end = DateTime.Parse (strDATE);
					}

					// A repeated date makes Add throw ArgumentException, as does a repeated body
					// code within one record.
					planetary_motion_dic.Add (strDATE, new Dictionary<string, planet> ());
					planetary_motion_dic [strDATE].Add (
						lines [count + 1].Substring (0, 3),
						new planet {
							ra=float.Parse (lines [count + 1].Substring(21,6), CultureInfo.InvariantCulture),
							dec=float.Parse (lines [count + 1].Substring(44,6), CultureInfo.InvariantCulture)
						}
						);
					planetary_motion_dic [strDATE].Add (
						lines [count + 2].Substring (0, 3),
						new planet {
							ra=float.Parse (lines [count + 2].Substring(21,6), CultureInfo.InvariantCulture),
							dec=float.Parse (lines [count + 2].Substring(44,6), CultureInfo.InvariantCulture)
						}
						);
					planetary_motion_dic [strDATE].Add (
						lines [count + 3].Substring (0, 3),
						new planet {
							ra=float.Parse (lines [count + 3].Substring(21,6), CultureInfo.InvariantCulture),
							dec=float.Parse (lines [count + 3].Substring(44,6), CultureInfo.InvariantCulture)
						}
						);
					planetary_motion_dic [strDATE].Add (
						lines [count + 4].Substring (0, 3),
						new planet {
							ra=float.Parse (lines [count + 4].Substring(21,6), CultureInfo.InvariantCulture),
							dec=float.Parse (lines [count + 4].Substring(44,6), CultureInfo.InvariantCulture)
						}
						);
					planetary_motion_dic [strDATE].Add (
						lines [count + 5].Substring (0, 3),
						new planet {
							ra=float.Parse (lines [count + 5].Substring(21,6), CultureInfo.InvariantCulture),
							dec=float.Parse (lines [count + 5].Substring(44,6), CultureInfo.InvariantCulture)
						}
						);
					planetary_motion_dic [strDATE].Add (
						lines [count + 6].Substring (0, 3),
						new planet {
							ra=float.Parse (lines [count + 6].Substring(21,6), CultureInfo.InvariantCulture),
							dec=float.Parse (lines [count + 6].Substring(44,6), CultureInfo.InvariantCulture)
						}
						);
					planetary_motion_dic [strDATE].Add (
						lines [count + 7].Substring (0, 3),
						new planet {
							ra=float.Parse (lines [count + 7].Substring(21,6), CultureInfo.InvariantCulture),
							dec=float.Parse (lines [count + 7].Substring(44,6), CultureInfo.InvariantCulture)
						}
						);
					// Skips the seven body lines just read; the loop's own increment then moves to
					// the line after them.
					count += 7;
				}
			}
		}
	}

	/// <summary>
	/// "ja" loads the plain-named sprites and "en" loads the "_E" set, and any other value leaves
	/// the sprites unchanged. Array.Find returns null when no sprite has the requested name, so a
	/// missing image clears that renderer's sprite.
	/// </summary>
	public void changeLangageStyle(string LANGSTR){
		SpriteRenderer SUN_Renderer = SUN.transform.GetChild (0).gameObject.GetComponent<SpriteRenderer> ();
		SpriteRenderer MOO_Renderer = MOO.transform.GetChild (0).gameObject.GetComponent<SpriteRenderer> ();
		SpriteRenderer MER_Renderer = MER.transform.GetChild (0).gameObject.GetComponent<SpriteRenderer> ();
		SpriteRenderer VEN_Renderer = VEN.transform.GetChild (0).gameObject.GetComponent<SpriteRenderer> ();
		SpriteRenderer MAR_Renderer = MAR.transform.GetChild (0).gameObject.GetComponent<SpriteRenderer> ();
		SpriteRenderer JUP_Renderer = JUP.transform.GetChild (0).gameObject.GetComponent<SpriteRenderer> ();
		SpriteRenderer SAT_Renderer = SAT.transform.GetChild (0).gameObject.GetComponent<SpriteRenderer> ();
		Sprite[] results;
		switch (LANGSTR) {
		case "ja":

			results = Resources.LoadAll<Sprite> ("planet-images");
			
			SUN_Renderer.sprite = Array.Find (results, sprite => sprite.name.Equals ("SUN"));
			MOO_Renderer.sprite = Array.Find (results, sprite => sprite.name.Equals ("MOO"));
			MER_Renderer.sprite = Array.Find (results, sprite => sprite.name.Equals ("MER"));
			VEN_Renderer.sprite = Array.Find (results, sprite => sprite.name.Equals ("VEN"));
			MAR_Renderer.sprite = Array.Find (results, sprite => sprite.name.Equals ("MAR"));
			JUP_Renderer.sprite = Array.Find (results, sprite => sprite.name.Equals ("JUP"));
			SAT_Renderer.sprite = Array.Find (results, sprite => sprite.name.Equals ("SAT"));
			break;
		case "en":

			results = Resources.LoadAll<Sprite> ("planet-images_E");

			SUN_Renderer.sprite = Array.Find (results, sprite => sprite.name.Equals ("SUN_E"));
			MOO_Renderer.sprite = Array.Find (results, sprite => sprite.name.Equals ("MOO_E"));
			MER_Renderer.sprite = Array.Find (results, sprite => sprite.name.Equals ("MER_E"));
			VEN_Renderer.sprite = Array.Find (results, sprite => sprite.name.Equals ("VEN_E"));
			MAR_Renderer.sprite = Array.Find (results, sprite => sprite.name.Equals ("MAR_E"));
			JUP_Renderer.sprite = Array.Find (results, sprite => sprite.name.Equals ("JUP_E"));
			SAT_Renderer.sprite = Array.Find (results, sprite => sprite.name.Equals ("SAT_E"));
			break;

				default:						
			break;
		}
	}

	/// <summary>
	/// Stores one body's ra and dec for one day, as parsed from the resource.
	/// </summary>
	public class planet{
		public float ra {get ;set ;}
		public float dec {get ;set ;}
	}


}
