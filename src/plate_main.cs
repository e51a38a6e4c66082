/*
 * Turns the star plate in response to touch gestures and to programmatic roll requests, and
 * restyles it for language and latitude. While the plate is dragged, each gesture state change
 * feeds the rotation delta to the clock display (not on mobile). setRoll tweens the plate to a
 * target angle over a time picked from the angular distance. On completion, it either chains the
 * next step through starplate.flucMove or clears starplate.isRolling. Awake caches the scene
 * objects and OnEnable subscribes the gesture handlers; OnDisable and OnDestroy detach them again.
 */
using System;
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Gestures.TransformGestures;
using LitJson;
using AirFishLab.ScrollingList;


public class plate_main : MonoBehaviour {

	private Transform thisTrans;
	private Transform starfieldTrans;
	/// <summary>
	/// Divisor for rotation deltas sent to the clock: a DeltaRotation of 0.5 becomes rollTime(2).
	/// </summary>
	private float rollStep_time = 0.25f;

	private starplate starplate;
	private clockmaster clockdisp;

	private PinnedTransformGesture gesture_trans;
	
	private TapGesture gesture_tap;

    private int leanID;

    /// <summary>
    /// Subtracted from the rounded longitude in changLong to get the starfield's z angle.
    /// </summary>
    const float deflong = 137f;


    // Awake is called when the script instance is being loaded.
    void Awake()
	{
		thisTrans = this.transform; // キャッシュ
		starfieldTrans = GameObject.Find ("starfield").transform; // キャッシュ
		// The objects "starfield", "starplate" and "clockdisp" must exist when Awake runs, or the
		// lookups and member accesses fail.
		this.starplate = GameObject.Find ("starplate").GetComponent<starplate> ();
		clockdisp = GameObject.Find ("clockdisp").GetComponent<clockmaster> ();

		// Only English restyles here; otherwise the sprites the scene already holds stay in place.
		if (SystemMaster.appLang == "en") {
			changeLangageStyle ("en");
		}
	}

    //スクリプトインスタンスがアクティブになった時に呼び出されます
    private void OnEnable()
    {
      //イベントリスナーに関数を登録する(通知を受け取るようになる)
      gesture_trans = this.GetComponent<PinnedTransformGesture>();
      // Handlers are added on every enable and removed in UnsubscribeEvent, so each enable/disable
      // cycle leaves one subscription.
      gesture_trans.TransformStarted += new EventHandler<EventArgs>(TransformStartedHandle);  //タッチ開始
      gesture_trans.StateChanged += new EventHandler<TouchScript.Gestures.GestureStateChangeEventArgs>(StateChangedHandle);
      gesture_trans.TransformCompleted += new EventHandler<EventArgs>(TransformCompletedHandle);  //タッチ終了
      gesture_trans.Cancelled += new EventHandler<EventArgs>(CancelledHandle);

		gesture_tap = this.GetComponent<TapGesture> ();
		gesture_tap.Tapped += new EventHandler<EventArgs> (tapped2Handler);

    }

    private void OnDisable()
    {
	  UnsubscribeEvent ();
    }

	private void OnDestroy()
	{
		UnsubscribeEvent ();
	}

  	/// <summary>
  	/// Each removal builds a delegate from the same method and instance as in OnEnable; delegates
  	/// compare equal by target and method, so this detaches the subscribed handlers.
  	/// </summary>
  	private void UnsubscribeEvent(){
		gesture_trans.TransformStarted -= new EventHandler<EventArgs>(TransformStartedHandle);
		gesture_trans.StateChanged -= new EventHandler<TouchScript.Gestures.GestureStateChangeEventArgs>(StateChangedHandle);
		gesture_trans.TransformCompleted -= new EventHandler<EventArgs>(TransformCompletedHandle);
		gesture_trans.Cancelled -= new EventHandler<EventArgs>(CancelledHandle);
		gesture_tap.Tapped -= new EventHandler<EventArgs>(tapped2Handler);    
  	}
  
	void Start () {

	}

  void TransformStartedHandle(object sender, EventArgs e)
  {
		// Starting a drag stops the plate's clock so that the drag, not the clock, sets the time.
		this.starplate.clockState (false);
  }

    void StateChangedHandle(object sender, EventArgs e)
    {
		// DeltaRotation is the rotation for this gesture step only, so the clock moves by
		// increments and not by the total angle.
		flucRoll ( gesture_trans.DeltaRotation );
    }


  void TransformCompletedHandle(object sender, EventArgs e)
  {
	  
  }

  void CancelledHandle(object sender, EventArgs e)
  {
	  
  }

	public void cancelTouch()
	{
		this.gesture_trans.Cancel ( false , false);

	}

	private void tapped2Handler(object sender, EventArgs e){
		this.starplate.zoomReset ();
	}
	void flucRoll( float VALUE ){
		// On mobile a drag rotates the plate but does not advance the clock.
		if (!SystemMaster.isMobile) {
			clockdisp.rollTime (VALUE / rollStep_time);
		}
	}


	/// <summary>
	/// Completion callback for tweens started with CLOCKFLAG set.
	/// </summary>
	void onLeanRollCompleteFunc(){
		this.starplate.isRolling = false;
	}

	public void setRoll( float VALUE , bool CLOCKFLAG ){

              	// Keeps the target within 0..360, as the plate's angle is. C# % keeps the sign, so
              	// -30 is turned into 330.
              	float lTargetZ = (VALUE % 360 + 360) % 360;
        	Vector3 lPlateAngle = thisTrans.eulerAngles;
             float lPlateZ = lPlateAngle.z;
        	lPlateAngle.z = lTargetZ;

             // Shortest angular distance, truncated to an int: plate 350, target 10 gives 340,
             // then 360 - 340 = 20.
             int self_step;
             if (lTargetZ > lPlateZ) {
            	  self_step = (int)(lTargetZ - lPlateZ);
             }else {
                 self_step = (int)(lPlateZ - lTargetZ);
             }
            if (self_step > 180) {
                  self_step = 360 - self_step;
            }

              float lTime = 0;

             // Duration by distance: 3 degrees gives 0.2 s, 20 gives 0.6 s, 100 gives 1 s.
             if ( 0 <= self_step && self_step <= 5 ) {
                  lTime = .2f;
             }else if ( 5 < self_step && self_step <= 16 ) {
                   lTime = .4f;
            }else if ( 15 < self_step && self_step <= 50 ) {
                  lTime = .6f;
            }else if ( 50 < self_step && self_step <= 360 ) {
                  lTime = 1f;
            }

                // With continue_flg set, the tween ends in autoCompFunc to chain the next step.
                // With only CLOCKFLAG set, it ends by clearing isRolling. Otherwise the angle is
                // applied at once and isRolling is cleared right away.
                if (this.starplate.continue_flg) {
			leanID = LeanTween.rotate (this.gameObject, lPlateAngle, lTime).setOnComplete(autoCompFunc).id;
                } else if (CLOCKFLAG) {
			leanID = LeanTween.rotate (this.gameObject, lPlateAngle, lTime).setOnComplete(onLeanRollCompleteFunc).id;
	    }else {
			thisTrans.eulerAngles = lPlateAngle;				
			starplate.isRolling = false;
	    }

	    
	}

    /// <summary>
    /// continue_flg is read again at completion, so a continuation stopped during the tween falls
    /// back to simply clearing isRolling. Otherwise flucMove is called with the stored trigger and
    /// value to start the next step.
    /// </summary>
    void autoCompFunc(){
        if (this.starplate.continue_flg) {
            this.starplate.isRolling = false;
            starplate.flucMove(starplate.continue_trg_str, starplate.continue_val, true);
        }else{
            onLeanRollCompleteFunc ();
        }
    }



	/// <summary>
	/// Rounds half away from zero, then subtracts deflong: 139.5 becomes 140, and the starfield's
	/// local z becomes 3.
	/// </summary>
	public void changLong(float VALUE){
                Vector3 R = starfieldTrans.localEulerAngles;
                R.z = (int)System.Math.Round(VALUE, System.MidpointRounding.AwayFromZero) - deflong;
                starfieldTrans.localEulerAngles = R;
        }


	//プレートの大きさをカバーに追従させる
	public void followCover(Transform TRANCEFORM){
		// Only x and y follow the cover; the plate keeps its own z, so its depth relative to the
		// cover does not change.
		this.thisTrans.position = new Vector3 (TRANCEFORM.position.x, TRANCEFORM.position.y, this.thisTrans.position.z);
		this.thisTrans.localScale = TRANCEFORM.localScale;	
	}

	/// <summary>
	/// For "ja" the sprite pair is chosen by the latitude band from targetLatCheck; a band outside
	/// the listed cases leaves the sprites unchanged. "en" ignores latitude, and any other string
	/// changes nothing.
	/// </summary>
	public void changeLangageStyle(string LANGSTR){
		SpriteRenderer spr_star = GameObject.Find ("star_spr").GetComponent<SpriteRenderer> ();
		SpriteRenderer spr_scale = GameObject.Find ("scale_spr").GetComponent<SpriteRenderer> ();
		plate_cover plate_cover = GameObject.Find ("plate_cover").GetComponent<plate_cover> ();

    		switch( LANGSTR ){
			case "ja":
				switch (plate_cover.targetLatCheck (this.starplate.data_lat)) {
					case 25:
					case 30:
						spr_star.sprite = Resources.Load<Sprite> ("plate_main_star_137_low");
						spr_scale.sprite = Resources.Load<Sprite> ("plate_main_scale_low");
						break;
					case 35:
					case 40:
					case 45:
						spr_star.sprite = Resources.Load<Sprite> ("plate_main_star_137");
						spr_scale.sprite = Resources.Load<Sprite> ("plate_main_scale");
						break;
				}
				break;
			case "en":
				spr_star.sprite = Resources.Load<Sprite> ("plate_main_star_137_E");
				spr_scale.sprite = Resources.Load<Sprite> ("plate_main_scale_E");
				break;
		}
	}

}
