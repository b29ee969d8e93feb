// Stand-in for the Unity engine (not Unity's code): the UI, pointer-event and UnityEvent types that
// the game's scripts use; nothing is drawn, and the host sends the pointer events.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
        public Color color;
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;

        public virtual void OnDrag(PointerEventData eventData)
        {
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();

        /// <summary>
        /// The host's wiring, as a scene holds it.
        /// </summary>
        public void AddListener(Action call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (Action call in listeners.ToList())
            {
                call();
            }
        }
    }
}
