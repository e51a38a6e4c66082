using UnityEngine;
using UnityEngine.UI;

public class langImage : MonoBehaviour
{
    private Sprite sp_ja;  //日本語の画像

    public void switchImage(string LANGSTR)
    {
        // The Japanese art is the sprite the scene gives; kept on the first call.
        if (sp_ja == null) sp_ja = GetComponent<Image>().sprite;

        // The English art is the Japanese sprite's name plus "_E".
        if (LANGSTR == "en")
            GetComponent<Image>().sprite = Resources.Load<Sprite>(sp_ja.name + "_E");
        else
            GetComponent<Image>().sprite = sp_ja;
    }
}
