/*
 * Puts the stored longitude into a date scroller's year at Start and forwards later scroll changes
 * to the poster, the same way as the latitude scroller.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class LongScrollerInit : MonoBehaviour
{
    private SystemMaster SystemMaster;

    [SerializeField]
    protected UIWidgets.DateScroller scroller;
    [SerializeField]
    protected poster_setting poster;

	private void Start()
	{
        // DateTime needs the stored value to be a year from 1 to 9999.
        scroller.Date = new System.DateTime( int.Parse( SystemMaster.prefsArgs["plani_gio_long"]), 1, 1);
        scroller.OnDateChanged.AddListener(ProcessDate);
	}


    private void ProcessDate(DateTime dt)
    {
        if(poster.listSelect_flg == false ){
            poster.changeDateScroller_Long();

        }else{
            poster.listSelect_flg = false;
        }
    }

}
