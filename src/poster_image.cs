/*
 * Lets the user pan and zoom a poster sprite and keeps its scale inside a fixed range. On each
 * gesture state change, an out-of-range x scale restores the last accepted position and scale; an
 * in-range one becomes the new accepted pose. Awake switches to the English sprite when needed and
 * shrinks the poster on landscape screens. A rotation change recenters and rescales it.
 */
using UnityEngine;
using UnityEngine.UI;
using TouchScript.Gestures.TransformGestures;

public class poster_image : MonoBehaviour
{

	private TransformGesture gesture_trans;
	private Transform plateTrans;

	/// <summary>
	/// Last in-range pose, restored when a gesture pushes the scale out of range; both are zero
	/// vectors until the first in-range step.
	/// </summary>
	private Vector3 lockposition;
	private Vector3 lockscale;

	/// <summary>
	/// Bounds checked against the x scale only.
	/// </summary>
	float scale_def = .1f;
	float scale_max = 1f;


	void Awake()
	{
		if (SystemMaster.appLang == "en") {
			SpriteRenderer spr = GetComponent<SpriteRenderer> ();
			// The English variant must be a Resources sprite named after the current sprite plus
			// "_E".
			spr.sprite = Resources.Load<Sprite>( spr.sprite.name + "_E");

		}

		plateTrans = this.transform;

		// Portrait screens keep the prefab scale here, while resetPos uses 0.3 for them.
		if (Screen.width >= Screen.height) {
			this.transform.localScale = new Vector2 (.4f , .4f);
		}

	}


  //スクリプトインスタンスがアクティブになった時に呼び出されます
  private void OnEnable()
  {
    //イベントリスナーに関数を登録する(通知を受け取るようになる)
    gesture_trans = this.GetComponent<TransformGesture>();
    gesture_trans.TransformStarted += new System.EventHandler<System.EventArgs>(TransformStartedHandle);  //タッチ開始
    gesture_trans.StateChanged += new System.EventHandler<TouchScript.Gestures.GestureStateChangeEventArgs>(StateChangedHandle);
    gesture_trans.TransformCompleted += new System.EventHandler<System.EventArgs>(TransformCompletedHandle);  //タッチ終了
    gesture_trans.Cancelled += new System.EventHandler<System.EventArgs>(CancelledHandle);
  }

  private void OnDisable()
  {
    UnsubscribeEvent ();
  }

  private void OnDestroy()
  {
    // Frees assets such as the loaded sprite once the poster is gone.
    Resources.UnloadUnusedAssets ();
    UnsubscribeEvent ();
  }

  private void UnsubscribeEvent(){
    gesture_trans.TransformStarted -= new System.EventHandler<System.EventArgs>(TransformStartedHandle);
    gesture_trans.StateChanged -= new System.EventHandler<TouchScript.Gestures.GestureStateChangeEventArgs>(StateChangedHandle);
    gesture_trans.TransformCompleted -= new System.EventHandler<System.EventArgs>(TransformCompletedHandle);
    gesture_trans.Cancelled -= new System.EventHandler<System.EventArgs>(CancelledHandle);  
  }

  void TransformStartedHandle(object sender, System.EventArgs e)
  {


  }


  void StateChangedHandle(object sender, System.EventArgs e)
  {
    
    // Example: a pinch that takes the scale to 0.05 snaps back to the stored pose, while 0.5 is
    // stored as the new pose.
    if (plateTrans.localScale.x < scale_def)
    {
      plateTrans.position = lockposition;
      plateTrans.localScale = lockscale;
    }
    else if (plateTrans.localScale.x > scale_max)
    {
      plateTrans.position = lockposition;
      plateTrans.localScale = lockscale;
    }
    else
    {
      lockposition = plateTrans.position;
      lockscale = plateTrans.localScale;
    }
  }

  void TransformCompletedHandle(object sender, System.EventArgs e)
  {

  }

  void CancelledHandle(object sender, System.EventArgs e)
  {

  }


  public void cancelTouch()
  {
    this.gesture_trans.Cancel(false, false);

  }

	void resetPos()
	{
		// Recenters at the world origin before choosing the scale for the current orientation.
		this.transform.position = new Vector2 (0, 0);
		if (Screen.width >= Screen.height) {
			this.transform.localScale = new Vector2 (.4f, .4f);
		} else {
			this.transform.localScale = new Vector2 (.3f, .3f);

		}
	}

	public void changeLotatePos(string LOTATESTR)
	{
		resetPos();
	}
}
