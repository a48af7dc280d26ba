// Stand-in for Unity's UI, events, input events and scene loading (UnityEngine.UI,
// UnityEngine.Events, UnityEngine.EventSystems, UnityEngine.SceneManagement).
using System;

namespace UnityEngine {
    public static class RectTransformUtility {
        // Gives the point relative to the rect's position.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint) {
            // The camera and the rect's size, pivot and rotation are ignored, and the result is
            // always true; Unity projects the point through the camera onto the rect's plane and
            // returns false when it misses that plane.
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }
}

namespace UnityEngine.Events {
    public class UnityEvent {
        private Action listeners;

        public void AddListener(Action call) { this.listeners += call; }
        public void Invoke() { if (this.listeners != null) this.listeners(); }
    }

    public class UnityEvent<T0> {
        private Action<T0> listeners;

        public void AddListener(Action<T0> call) { this.listeners += call; }
        public void Invoke(T0 arg0) { if (this.listeners != null) this.listeners(arg0); }
    }
}

namespace UnityEngine.UI {
    using UnityEngine.Events;

    public class Graphic : Behaviour {
        public Color color = new Color(1, 1, 1, 1);
        public RectTransform rectTransform { get { return (RectTransform)this.transform; } }
    }

    public class Image : Graphic { }

    public class Button : Behaviour {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Behaviour {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        private bool on;

        // Fires onValueChanged only when the value changes.
        public bool isOn {
            get { return this.on; }
            set {
                if (value == this.on) return;
                this.on = value;
                this.onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.EventSystems {
    public class PointerEventData {
        public Vector2 position;
        public Camera pressEventCamera;
    }

    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public string name;
    }

    public static class SceneManager {
        // The scene loads at the end of the frame.
        public static void LoadScene(string sceneName) { Host.pendingScene = sceneName; }
        public static Scene GetActiveScene() { return new Scene { name = Host.activeScene }; }
    }
}
