/*
 * A scrolling-list box that takes the content it is handed, keeps its integer value in Content and
 * shows that value as text.
 */
using AirFishLab.ScrollingList.ContentManagement;
using UnityEngine;
using UnityEngine.UI;

public class CSL_ListItem : AirFishLab.ScrollingList.ListBox
{
    [SerializeField]
    private Text _contentText;

    public int Content { get; private set; }

    protected override void UpdateDisplayContent(IListContent listContent)
    {
        Content = ((CSL_LONG_Bank.Content)listContent).Value;

        _contentText.text = Content.ToString();
    }
}
