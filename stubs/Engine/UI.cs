// Stand-in for the game engine's UI: texts, images, sliders and buttons with their click events,
// and the event system that knows which button is being clicked.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        public GameObject currentSelectedGameObject { get; private set; }

        void OnEnable()
        {
            current = this;
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject = selected;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1f;

        /// <summary>
        /// Kept within 0..1.
        /// </summary>
        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }

    public class Slider : Behaviour
    {
        float current;

        /// <summary>
        /// Clamped to 0..1 whatever is set, since this stub has no minValue or maxValue. Unity's
        /// slider clamps to those, which default to 0 and 1.
        /// </summary>
        public float value
        {
            get { return current; }
            set { current = Mathf.Clamp01(value); }
        }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Events.UnityAction> listeners = new List<Events.UnityAction>();

            public void AddListener(Events.UnityAction call)
            {
                listeners.Add(call);
            }

            public void Invoke()
            {
                foreach (Events.UnityAction call in listeners.ToArray())
                {
                    call();
                }
            }
        }
    }
}
