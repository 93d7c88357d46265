// Stand-in for the Unity engine: the UI types (UnityEngine.UI), UI events (UnityEngine.Events) and
// the event-system types (UnityEngine.EventSystems). Nothing is drawn; the host's clicks, hovers
// and drags reach the handlers.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        // Listeners wired in the scene (kept by Instantiate) and those added at run time.
        internal List<Delegate> persistent = new List<Delegate>();
        internal List<Delegate> runtime = new List<Delegate>();

        public void RemoveAllListeners() { runtime.Clear(); }

        internal IEnumerable<Delegate> Listeners()
        {
            return persistent.Concat(runtime).Where(d => !(d.Target is Object) || (Object)d.Target).ToArray();
        }

        internal UnityEventBase CopyPersistent(Dictionary<object, object> map)
        {
            UnityEventBase copy = (UnityEventBase)MemberwiseClone();
            copy.runtime = new List<Delegate>();
            copy.persistent = persistent.Select(d =>
            {
                object target;
                return d.Target != null && map.TryGetValue(d.Target, out target)
                    ? Delegate.CreateDelegate(d.GetType(), target, d.Method) : d;
            }).ToList();
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { runtime.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction a in Listeners()) a();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { runtime.Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> a in Listeners()) a(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return enabled && gameObject.activeInHierarchy; }
    }

    public class EventSystem : UIBehaviour
    {
        static EventSystem current_;

        /// <summary>
        /// With no event system, this stub creates one that belongs to no GameObject, unlike Unity,
        /// where current is null until an EventSystem is enabled.
        /// </summary>
        public static EventSystem current { get { return current_ ?? (current_ = new EventSystem()); } }

        public GameObject currentSelectedGameObject { get; internal set; }

        internal static void Reset() { current_ = null; }
    }

    public class PointerEventData
    {
        internal PointerEventData() { }

        public GameObject pointerEnter { get; internal set; }
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = new Color(1, 1, 1);
    }

    public class Text : Graphic
    {
        public virtual string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    public class Button : UIBehaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : UIBehaviour
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        /// <summary>
        /// Setting isOn here raises nothing, unlike Unity, where a change through isOn invokes
        /// onValueChanged.
        /// </summary>
        public bool isOn { get; set; } = true;
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
    }

    public class Slider : UIBehaviour
    {
        /// <summary>
        /// A plain value in this stub, unlike Unity, which clamps it to minValue..maxValue and
        /// invokes onValueChanged on change.
        /// </summary>
        public virtual float value { get; set; }
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }
        public float horizontalNormalizedPosition { get; set; }
    }

    public class GridLayoutGroup : UIBehaviour
    {
        public Vector2 cellSize { get; set; } = new Vector2(100, 100);
        public Vector2 spacing { get; set; }
    }
}

namespace UnityEngine
{
    public static class RectTransformUtility
    {
        /// <summary>The screen point in the rectangle's own coordinates (camera-independent here:
        /// the canvas spans the screen, its origin at the rectangle's position).</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 p = rect.position;
            localPoint = new Vector2(screenPoint.x - p.x, screenPoint.y - p.y);
            // Always true here, unlike Unity, which returns false when the point cannot be
            // projected onto the rectangle's plane, and which also applies the rectangle's
            // rotation and scale.
            return true;
        }
    }
}
