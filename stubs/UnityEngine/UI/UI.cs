// Stand-in for UnityEngine.Events (UnityAction, UnityEvent) and the uGUI components the game reads
// (Button, Image, Text, VerticalLayoutGroup). No drawing and no input: the host invokes the clicks.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => _listeners.Add(call);

        /// <summary>Calls each listener; one that throws is logged and the others still run.</summary>
        public void Invoke()
        {
            Engine.InstallContext();
            foreach (var listener in _listeners.ToArray())
            {
                Engine.Guard(() => listener());
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    [RequireComponent(typeof(RectTransform))]
    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    [RequireComponent(typeof(RectTransform))]
    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    [RequireComponent(typeof(RectTransform))]
    public class VerticalLayoutGroup : MonoBehaviour
    {
    }
}
