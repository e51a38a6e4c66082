// Stand-in for UIWidgets' Switch and DateScroller: the host's click and scroll calls stand for the
// user's touch.
using System;
using UnityEngine;
using UnityEngine.Events;

namespace UIWidgets
{
    public class Switch : MonoBehaviour
    {
        public bool IsOn { get; private set; }
        public UnityEvent<bool> OnValueChanged = new UnityEvent<bool>();

        public void SetStatus(bool status, bool animate) => IsOn = status;

        public void click()
        {
            if (Engine.CanClick(this)) OnValueChanged.Invoke(IsOn = !IsOn);
        }
    }

    public class DateScroller : MonoBehaviour
    {
        public DateTime Date { get; set; }
        public UnityEvent<DateTime> OnDateChanged = new UnityEvent<DateTime>();

        public void scroll(int years)
        {
            if (Engine.CanClick(this)) OnDateChanged.Invoke(Date = Date.AddYears(years));
        }
    }
}
