// Stand-in for Unity's UI and event system, not Unity itself: texts, images and on-screen buttons
// as plain values. Nothing is drawn; the host presses the buttons.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class RawImage : MonoBehaviour
    {
        public Texture texture;
    }
}

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType { PointerDown = 2, PointerUp = 3 }

    public class BaseEventData
    {
        /// <summary>
        /// Does nothing in this stub; in Unity it marks the event data as used.
        /// </summary>
        public void Use() { }
    }

    public class PointerEventData : BaseEventData { }

    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent
        {
            readonly List<Action<BaseEventData>> listeners = new();
            public void AddListener(Action<BaseEventData> call) => listeners.Add(call);
            public void Invoke(BaseEventData data) => listeners.ForEach(l => l(data));
        }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        public void OnPointerDown(PointerEventData eventData) => Run(EventTriggerType.PointerDown, eventData);
        public void OnPointerUp(PointerEventData eventData) => Run(EventTriggerType.PointerUp, eventData);

        void Run(EventTriggerType type, BaseEventData data)
        {
            foreach (var entry in triggers.ToArray())
                if (entry.eventID == type) entry.callback.Invoke(data);
        }
    }
}
