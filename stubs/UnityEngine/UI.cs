// Stand-in for the game engine (not the engine): UI components, events and the event system.
// The UI is in screen space: a RectTransform's position is its centre in screen pixels.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        [SerializeField] float alphaValue = 1f;

        public float alpha { get => alphaValue; set => alphaValue = Mathf.Clamp01(value); }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour { }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : UIBehaviour { }

    public class InputField : Selectable
    {
        public string text = "";
    }

    public class Button : Selectable
    {
        // Listeners are added at run time, so a copy starts with none.
        [NonSerialized] public UnityEvent onClick = new UnityEvent();

        internal void OnPointerClick()
        {
            if (enabled && gameObject.activeInHierarchy) onClick.Invoke();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current => Host.behaviours.OfType<EventSystem>().FirstOrDefault(e => e.enabled && e.gameObject.activeInHierarchy);

        public bool IsPointerOverGameObject() => Hit(Input.mousePosition) != null;

        public bool IsPointerOverGameObject(int pointerId)
        {
            foreach (Touch t in Input.touches)
                if (t.fingerId == pointerId) return Hit(t.position) != null;
            return IsPointerOverGameObject();
        }

        // A release of the left button clicks the nearest Button on the element under it or its parents.
        internal void Process()
        {
            if (!Input.GetMouseButtonUp(0)) return;
            for (Transform t = Hit(Input.mousePosition)?.transform; t != null; t = t.parent)
            {
                Button button = t.GetComponent<Button>();
                if (button == null) continue;
                button.OnPointerClick();
                return;
            }
        }

        // The topmost active element with an Image, Text or Button under the point; later ones are on top.
        static GameObject Hit(Vector2 point)
        {
            GameObject top = null;
            foreach (GameObject go in Host.Walk())
            {
                if (!go.activeInHierarchy || !(go.transform is RectTransform rect)) continue;
                if (go.GetComponent<Graphic>() == null && go.GetComponent<Button>() == null) continue;
                Vector3 centre = rect.position, scale = rect.lossyScale;
                if (Math.Abs(point.x - centre.x) < rect.sizeDelta.x * Math.Abs(scale.x) / 2
                    && Math.Abs(point.y - centre.y) < rect.sizeDelta.y * Math.Abs(scale.y) / 2) top = go;
            }
            return top;
        }
    }
}

namespace UnityEngine.Video
{
    // src/ only names this namespace; a namespace from another assembly needs a type to exist.
    internal class VideoNamespace { }
}
