/*
 * Shows a link panel: Awake copies the main Canvas reference resolution, Update reveals the panel
 * once the two match, and the button opens an external page. The button is placed by the screen's
 * bottom safe-area inset, again after each rotation change.
 */
using UnityEngine;
using UnityEngine.UI;

public class poster_sitelink : MonoBehaviour
{
  private bool rescale_flg;
  void Awake()
  {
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
    if (!rescale_flg)
    {
      if (GetComponent<CanvasScaler>().referenceResolution == GameObject.Find("Canvas").GetComponent<CanvasScaler>().referenceResolution)
      {
        rescale_flg = true;

        GetComponent<CanvasGroup>().alpha = 1;

      }
    }
  }

  //中 link btn push
  public void linkBtnDw()
  {
    Application.OpenURL("http://www.starchart-info.example/study/astro/hayami.html");
  }

	void resetPos()
	{
    // A positive safeArea.yMin means a bottom inset, so the button sits at the anchor; otherwise
    // it is offset by (5, 10).
    if (Screen.safeArea.yMin > 0)
    {
      GameObject.Find("btn_sitelink").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
    }
    else
    {
      GameObject.Find("btn_sitelink").GetComponent<RectTransform>().anchoredPosition = new Vector2(5, 10);
    }
	}

	public void changeLotatePos(string LOTATESTR)
	{
		resetPos();
	}
}
