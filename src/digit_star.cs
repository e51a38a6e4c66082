using UnityEngine;
using UnityEngine.UI;

public class digit_star : MonoBehaviour
{
    private starplate starplate;
    private Image img_star;

    void Awake()
    {
        starplate = GameObject.Find("starplate").GetComponent<starplate>();
        img_star = GetComponent<Image>();
    }

    // Lit while the clock follows the real time, dim when it does not.
    public void starState()
    {
        if (starplate.clock_flag)
            img_star.color = new Color(1, 1, 1, 1);
        else
            img_star.color = new Color(1, 1, 1, .3f);
    }

    //現在時刻に戻す
    public void starBtnDw()
    {
        starplate.flucMove("clock", 0, true);
    }
}
