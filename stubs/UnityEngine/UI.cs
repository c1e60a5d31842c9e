// Stand-in for Unity's UI and event system (Unity cannot be had here). The host's taps are on the
// playfield, and it presses a button by calling its click handlers.
namespace UnityEngine.UI {
    public class Text : Behaviour {
        public string text = "";
    }

    public class Button : Behaviour { }

    public class Image : Behaviour {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class CanvasScaler : Behaviour {
        public Vector2 referenceResolution = new Vector2(800, 600);
        public float matchWidthOrHeight;
    }
}

namespace UnityEngine.EventSystems {
    public class PointerEventData { }

    public interface IPointerClickHandler {
        void OnPointerClick(PointerEventData eventData);
    }

    public class EventSystem {
        public static EventSystem current = new EventSystem();

        /// <summary>The host's taps touch the playfield, not the UI.</summary>
        public bool IsPointerOverGameObject(int pointerId) { return false; }
    }
}
