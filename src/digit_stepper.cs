using UnityEngine;

public class digit_stepper : MonoBehaviour
{
    private starplate starplate;

    static readonly string[] btn_arr = { "year_up", "year_dw", "month_up", "month_dw", "day_up", "day_dw", "hour_up", "hour_dw", "min_up", "min_dw" };

    private string hold_str = "";  //押しているボタン

    void Awake()
    {
        starplate = GameObject.Find("starplate").GetComponent<starplate>();
    }

    // A button is usable only while its step stays within the clock's limits. Every button is
    // checked each time, so FLICK is not needed.
    public void chkStepper(string FLICK)
    {
        clockmaster clockmaster = GameObject.Find("clockdisp").GetComponent<clockmaster>();

        foreach (string BTN in btn_arr)
        {
            System.DateTime dateNew = stepDate(clockmaster.date_app, BTN);
            bool STA = clockmaster.Limit_past <= dateNew && dateNew <= clockmaster.Limit_future;

            CanvasGroup btn_cg = transform.Find("btn_" + BTN).GetComponent<CanvasGroup>();
            btn_cg.alpha = STA ? 1 : .5f;
            btn_cg.interactable = STA;

            // The held button reached the limit, so the repeat stops.
            if (!STA && BTN == hold_str)
                starplate.continue_flg = false;
        }
    }

    System.DateTime stepDate(System.DateTime DATE, string BTN)
    {
        int VAL = BTN.EndsWith("_up") ? 1 : -1;
        switch (BTN.Substring(0, BTN.IndexOf("_")))
        {
            case "year":
                return DATE.AddYears(VAL);
            case "month":
                return DATE.AddMonths(VAL);
            case "day":
                return DATE.AddDays(VAL);
            case "hour":
                return DATE.AddHours(VAL);
            default:
                return DATE.AddMinutes(VAL);
        }
    }

    //ボタン押下 (押している間は繰り返す)
    public void stepBtnDw(string BTN)
    {
        if (!transform.Find("btn_" + BTN).GetComponent<CanvasGroup>().interactable)
            return;

        Debug.Log("\t▽stepBtnDw " + BTN);
        hold_str = BTN;
        starplate.continue_flg = true;
        starplate.flucMove("d_" + BTN.Substring(0, BTN.IndexOf("_")), BTN.EndsWith("_up") ? 1 : -1, true);
    }

    public void stepBtnUp()
    {
        hold_str = "";
        starplate.continue_flg = false;
    }
}
