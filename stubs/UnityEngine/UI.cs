// A stand-in for the Unity engine, not the engine: UI elements, events and the event trigger that a
// host fires for pointer and drag events. They keep what is set; nothing renders.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke()
        {
            foreach (var call in listeners.ToArray())
            {
                try { call(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        // A listener on a component of the copied hierarchy points at the copy's component.
        internal UnityEvent Copy(Dictionary<Object, Object> map)
        {
            var copy = new UnityEvent();
            foreach (var call in listeners)
                copy.listeners.Add(call.Target is Object o && map.TryGetValue(o, out var target)
                    ? (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, call.Method) : call);
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType { PointerEnter, PointerExit, BeginDrag, Drag, EndDrag }

    // The pointer and drag events of one object, each wired to handlers.
    public class EventTrigger : MonoBehaviour
    {
        public readonly Dictionary<EventTriggerType, UnityEvent> events = new Dictionary<EventTriggerType, UnityEvent>();

        public void AddListener(EventTriggerType type, UnityAction call)
        {
            if (!events.ContainsKey(type)) events[type] = new UnityEvent();
            events[type].AddListener(call);
        }

        public void Fire(EventTriggerType type)
        {
            if (events.TryGetValue(type, out var e)) e.Invoke();
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    // A placeholder, so that a script's using of this namespace compiles.
    public interface ILocalUser { }
}
