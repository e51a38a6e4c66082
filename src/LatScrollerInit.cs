/*
 * Puts a latitude into a date scroller's year at Start, then forwards later scroll changes to the
 * poster; listening starts after the first Date is set, so that value triggers no update.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class LatScrollerInit : MonoBehaviour
{
    private SystemMaster SystemMaster;

    [SerializeField]
    protected UIWidgets.DateScroller scroller;
    [SerializeField]
    protected poster_setting poster;

	private void Start()
	{

        if(SystemMaster.appLang != "en"){

            plate_cover cScript = GameObject.Find("plate_cover").GetComponent<plate_cover>();

            int tmpLat = cScript.targetLatCheck( int.Parse( SystemMaster.prefsArgs["plani_gio_lat"]));

            scroller.Date = new System.DateTime( tmpLat, 1, 1);
        }else{
            scroller.Date = new System.DateTime( 35, 1, 1);
        }
        scroller.OnDateChanged.AddListener(ProcessDate);
	}


    private void ProcessDate(DateTime dt)
    {
        // A set flag skips one change and is cleared, so the next change reaches the poster.
        if(poster.listSelect_flg == false ){
            poster.changeDateScroller_Lat();

        }else{
            poster.listSelect_flg = false;
        }
    }

}
