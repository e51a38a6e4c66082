using AirFishLab.ScrollingList;
using AirFishLab.ScrollingList.ContentManagement;

// 経度リスト: -180..180 (マイナスは西経)
public class CSL_LONG_Bank : BaseListBank
{
    const int long_min = -180;
    const int long_max = 180;

    public class Content : IListContent
    {
        public int Value;
    }

    public override IListContent GetListContent(int index)
    {
        return new Content { Value = long_min + index };
    }

    public override int GetContentCount()
    {
        return long_max - long_min + 1;
    }

    public int GetContentID(int value)
    {
        return value - long_min;
    }
}
