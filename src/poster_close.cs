using UnityEngine;
using UnityEngine.UI;

public class poster_close : MonoBehaviour
{
  private bool rescale_flg;

  System.DateTime date_stamp = System.DateTime.Now;

  void Awake()
  {
    // Copies the main canvas reference resolution so this cloned canvas scales like it.
    GetComponent<CanvasScaler>().referenceResolution = GameObject.Find("Canvas").GetComponent<CanvasScaler>().referenceResolution;
  }

  // Use this for initialization
  void Start()
  {
    resetPos();
  }

  // Update is called once per frame
  void Update()
  {
    // Stays hidden until the resolutions match, then shows the panel once. rescale_flg stops the
    // check from running again.
    if (!rescale_flg)
    {
      if (GetComponent<CanvasScaler>().referenceResolution == GameObject.Find("Canvas").GetComponent<CanvasScaler>().referenceResolution)
      {
        rescale_flg = true;

        GetComponent<CanvasGroup>().alpha = 1;

      }
     

    }
  }

  public void closeBtnDw()
  {

    // Removes every poster panel that is present, then this object. The optional ones are looked
    // up first so that a missing one is skipped.
    Destroy(GameObject.Find("poster_panel"));

    if(GameObject.Find("poster_app"))
    Destroy(GameObject.Find("poster_app"));

    if(GameObject.Find("poster_use"))
    Destroy(GameObject.Find("poster_use"));

    if(GameObject.Find("poster_setting"))
    Destroy(GameObject.Find("poster_setting"));

    if(GameObject.Find("poster_sitelink"))
    Destroy(GameObject.Find("poster_sitelink"));

    Destroy(this.gameObject);

  }

  //アプリがポーズ状態を変更したとき呼ばれます。
  void OnApplicationPause(bool pauseStatus){

    // Records when the app was paused. If it was away for more than 30 minutes on resume, the
    // posters are closed. Before any pause the stamp is the poster's opening.
    if (pauseStatus)
      date_stamp = System.DateTime.Now;

    else
    {
      System.TimeSpan span = System.DateTime.Now - date_stamp;

      if (span.TotalMinutes > 30)
      {
        closeBtnDw();
      }

      Debug.Log("\n[poster_close DidBecomeActive or onResume]");
      Debug.Log(span.Minutes);
    }

  }


  void resetPos()
  {
      // When the safe area ends below the screen top, the close button is not moved down by 20.
      if (Screen.safeArea.yMax < Screen.height)
      {
        GameObject.Find("close_button").GetComponent<RectTransform>().anchoredPosition = new Vector2(-20, 0);
      }
      else
      {
        GameObject.Find("close_button").GetComponent<RectTransform>().anchoredPosition = new Vector2(-20, -20);

      }

  }

  public void changeLotatePos(string LOTATESTR)
  {
    resetPos();

  }
}
