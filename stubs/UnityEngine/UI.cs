// Stand-in for Unity's UI components (UnityEngine.UI) and UnityEvents (UnityEngine.Events). Nothing is drawn;
// Toggle.click is the host's way to press a toggle, refused where a CanvasGroup above it blocks input.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T>(T arg);

    public class UnityEvent<T>
    {
        readonly List<UnityAction<T>> listeners = new List<UnityAction<T>>();
        public void AddListener(UnityAction<T> call) => listeners.Add(call);
        public void Invoke(T arg)
        {
            foreach (var call in listeners.ToArray()) call(arg);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text { get; set; }
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class CanvasScaler : MonoBehaviour
    {
        public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
    }

    public class ToggleGroup : MonoBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
    }

    public class Toggle : MonoBehaviour
    {
        bool on;
        ToggleGroup g;
        public bool interactable { get; set; } = true;
        public readonly Events.UnityEvent<bool> onValueChanged = new Events.UnityEvent<bool>();

        public ToggleGroup group
        {
            get => g;
            set { g?.toggles.Remove(this); g = value; g?.toggles.Add(this); }
        }

        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (on && g != null)
                    foreach (Toggle t in g.toggles.ToArray())
                        if (t != this) t.isOn = false;
                onValueChanged.Invoke(on);
            }
        }

        public void click()
        {
            if (interactable && Engine.CanClick(this) && !(on && g != null)) isOn = !on;
        }
    }
}
