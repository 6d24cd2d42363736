// Stand-in for Unity's UI controls, UnityEvent and the EventSystem: values and listeners only,
// nothing is drawn. The host clicks a Button by invoking onClick and flips a Toggle through isOn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> m_calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => m_calls.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in m_calls.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> m_calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => m_calls.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in m_calls.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; private set; } = new ButtonClickedEvent();

        internal override Component CloneFor(GameObject owner)
        {
            Button copy = (Button)base.CloneFor(owner);
            copy.onClick = new ButtonClickedEvent();
            return copy;
        }
    }

    public class Toggle : Behaviour
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        bool m_isOn = true;
        public ToggleEvent onValueChanged { get; private set; } = new ToggleEvent();

        /// <summary>A change of value tells the onValueChanged listeners.</summary>
        public bool isOn
        {
            get => m_isOn;
            set
            {
                if (m_isOn != value)
                {
                    m_isOn = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        internal override Component CloneFor(GameObject owner)
        {
            Toggle copy = (Toggle)base.CloneFor(owner);
            copy.onValueChanged = new ToggleEvent();
            return copy;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public static EventSystem current { get; set; }

        /// <summary>True while the host's press is on a control: touch 0, or the mouse (-1).</summary>
        public bool IsPointerOverGameObject(int pointerId)
        {
            // Answers from the flag the host set with its last press, while Unity raycasts the
            // pointer against the UI; any pointer id other than -1 and 0 gives false here.
            return (pointerId == -1 || pointerId == 0 && Input.touchCount > 0) && Input.s_onControl;
        }
    }
}
