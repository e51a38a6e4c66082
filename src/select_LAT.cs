/*
 * Sets up the latitude toggle group. Start reads the saved latitude, snaps it to a band and turns
 * on the matching toggle, then makes every toggle interactable.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class select_LAT : MonoBehaviour {

	[SerializeField]
	private ToggleGroup tg;
	[SerializeField]
	private Toggle tog_lat_25;
	[SerializeField]
	private Toggle tog_lat_30;
	[SerializeField]
	private Toggle tog_lat_35;
	[SerializeField]
	private Toggle tog_lat_40;
	[SerializeField]
	private Toggle tog_lat_45;

	private SystemMaster SystemMaster;


	void Awake(){
		this.SystemMaster = GameObject.Find("SystemMaster").GetComponent<SystemMaster>();
	}

	void Start () {

		// A band other than the five listed turns on no toggle.
		switch( GameObject.Find("plate_cover").GetComponent<plate_cover>().targetLatCheck (System.Int32.Parse(SystemMaster.prefsArgs["plani_gio_lat"] ) )){
			case 25:
				tog_lat_25.isOn = true;
			break;

			case 30:
				tog_lat_30.isOn = true;
				break;

			case 35:
				tog_lat_35.isOn = true;
				break;

			case 40:
				tog_lat_40.isOn = true;
				break;

			case 45:
				tog_lat_45.isOn = true;
				break;
		}

			ChgToggleState ( true );
	}

	/// <summary>
	/// Only true has an effect; false leaves the toggles' interactable state unchanged.
	/// </summary>
	public void ChgToggleState( bool STA ){
		Debug.Log ("> ChgToggleState " + STA.ToString ());
			if (STA) {
				tog_lat_25.interactable = true;
				tog_lat_30.interactable = true;
				tog_lat_35.interactable = true;
				tog_lat_40.interactable = true;
				tog_lat_45.interactable = true;
			}


	}
}
