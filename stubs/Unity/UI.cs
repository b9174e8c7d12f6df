// Stand-in for Unity's UI, events and event system (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems) and for TextMesh Pro (TMPro): only the members the scripts and the player use.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (var call in calls.ToList()) call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;

        internal override string Describe() =>
            (sprite is null ? "" : "sprite " + sprite.name) + (color.Equals(Color.white) ? "" : " " + color);
    }

    public class Text : Component
    {
        public string text = "";

        internal override string Describe() => Host.Label(text, Color.white);
    }

    public class Button : Component
    {
        /// <summary>
        /// Here interactable only changes Describe; this class does not keep onClick from being
        /// invoked, whereas Unity's Button ignores clicks while it is false.
        /// </summary>
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : UnityEvent { }

        internal override string Describe() => interactable ? null : "[disabled]";
    }
}

namespace TMPro
{
    public enum TextAlignmentOptions { Center }

    public class TMP_Text : UnityEngine.Component
    {
        public string text = "";
        public float fontSize;
        public UnityEngine.Color color = UnityEngine.Color.white;
        public TextAlignmentOptions alignment;

        internal override string Describe() => UnityEngine.Host.Label(text, color);
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text { }
}
