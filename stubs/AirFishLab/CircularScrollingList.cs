// Stand-in for AirFishLab's CircularScrollingList: the host's scroll call stands for the user's
// swipe; the focus moves round the bank's contents.
using System;
using UnityEngine;

namespace AirFishLab.ScrollingList.ContentManagement
{
    public interface IListContent {}
}

namespace AirFishLab.ScrollingList
{
    using ContentManagement;

    public abstract class BaseListBank : MonoBehaviour
    {
        public abstract IListContent GetListContent(int index);
        public abstract int GetContentCount();
    }

    public abstract class ListBox : MonoBehaviour
    {
        public int ContentID { get; internal set; }

        protected abstract void UpdateDisplayContent(IListContent listContent);

        internal void Show(int id, BaseListBank bank)
        {
            ContentID = id;
            UpdateDisplayContent(bank.GetListContent(id));
        }
    }

    [Serializable]
    public class ListSetting
    {
        internal int initID;
        public event Action<ListBox, ListBox> OnFocusingBoxChanged;
        public event Action OnMovementEnd;

        public void SetInitFocusingContentID(int id) => initID = id;

        internal void Moved(ListBox prev, ListBox cur)
        {
            OnFocusingBoxChanged?.Invoke(prev, cur);
            OnMovementEnd?.Invoke();
        }
    }

    public class CircularScrollingList : MonoBehaviour
    {
        [SerializeField] ListSetting _setting = new ListSetting();
        [SerializeField] BaseListBank _listBank;
        [SerializeField] ListBox[] _listBoxes;
        int focus;

        public ListSetting ListSetting => _setting;
        public BaseListBank ListBank => _listBank;
        public ListBox GetFocusingBox() => _listBoxes[focus];

        void Start() => GetFocusingBox().Show(_setting.initID, _listBank);

        public void scroll(int steps)
        {
            if (!Engine.CanClick(this)) return;
            ListBox prev = GetFocusingBox();
            int n = _listBank.GetContentCount(), b = _listBoxes.Length;
            focus = (focus + (steps < 0 ? b - 1 : 1)) % b;
            GetFocusingBox().Show(((prev.ContentID + steps) % n + n) % n, _listBank);
            _setting.Moved(prev, GetFocusingBox());
        }
    }
}
