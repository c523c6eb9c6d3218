// Stand-in for Unity's UnityEngine.UI.Scrollbar (engine not available here): a handle position from 0 to 1;
// a change fires onValueChanged, as in Unity.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        public class ScrollEvent : UnityEvent<float>
        {
        }

        private float m_Value;
        private ScrollEvent m_OnValueChanged = new ScrollEvent();

        public ScrollEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        /// <summary>Clamped to 0..1.</summary>
        public float value
        {
            get { return m_Value; }
            set
            {
                float newValue = value < 0f ? 0f : (value > 1f ? 1f : value);
                if (m_Value == newValue)
                    return;
                m_Value = newValue;
                m_OnValueChanged.Invoke(newValue);
            }
        }
    }
}
