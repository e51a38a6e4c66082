using UnityEngine;
using UnityEngine.UI;

public class langImage : MonoBehaviour
{
    private Sprite sp_ja;  //日本語の画像

    void Awake()
    {
        if (sp_ja == null) sp_ja = GetComponent<Image>().sprite;
    }

    public void switchImage(string LANGSTR)
    {
        // The poster's Awake may call this before our own Awake.
        if (sp_ja == null) Awake();

        // The English art is the Japanese sprite's name plus "_E".
        if (LANGSTR == "en")
            GetComponent<Image>().sprite = Resources.Load<Sprite>(sp_ja.name + "_E");
        else
            GetComponent<Image>().sprite = sp_ja;
    }
}
