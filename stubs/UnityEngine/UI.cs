// A plain stand-in for the Unity engine's UI, event system and events, with only the members that
// src/ and the replacements under stubs/ call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
    /// <summary>A UI element; in the stand-in each has a rectangle on the screen.</summary>
    public class UIBehaviour : MonoBehaviour
    {
        public Rect rect;
    }

    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }

    public interface IDragHandler { void OnDrag(PointerEventData eventData); }

    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }

    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }

    public class PointerEventData
    {
        public Vector2 position;

        public PointerEventData(EventSystem eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;

        public bool isValid { get { return gameObject != null; } }
    }

    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        /// <summary>The active UI elements under the point, topmost (the last made) first.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            raycastResults.AddRange(StandInEngine.ActiveObjects.Reverse()
                .Where(g => g.components.OfType<UIBehaviour>().Any(e => e.rect.Contains(eventData.position)))
                .Select(g => new RaycastResult { gameObject = g }));
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : EventSystems.UIBehaviour
    {
        public Color color = Color.white;
        public Sprite overrideSprite;
    }

    public class Text : EventSystems.UIBehaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Slider : EventSystems.UIBehaviour
    {
        public float value;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (var call in listeners.ToList()) call(arg0);
        }
    }
}
