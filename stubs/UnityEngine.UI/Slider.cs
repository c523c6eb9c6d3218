// Stand-in for Unity's UnityEngine.UI.Slider (engine not available here): a value between minValue and maxValue
// (rounded when wholeNumbers); a change fires onValueChanged, as in Unity.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float m_MinValue = 0f;
        private float m_MaxValue = 1f;
        private bool m_WholeNumbers;
        private float m_Value;
        private SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        /// <summary>Changing a bound re-clamps the value (firing onValueChanged if it moves), as in Unity.</summary>
        public float minValue
        {
            get { return m_MinValue; }
            set
            {
                m_MinValue = value;
                Set(m_Value);
            }
        }

        public float maxValue
        {
            get { return m_MaxValue; }
            set
            {
                m_MaxValue = value;
                Set(m_Value);
            }
        }

        public bool wholeNumbers
        {
            get { return m_WholeNumbers; }
            set
            {
                m_WholeNumbers = value;
                Set(m_Value);
            }
        }

        public float value
        {
            get { return m_WholeNumbers ? (float)System.Math.Round(m_Value) : m_Value; }
            set { Set(value); }
        }

        private void Set(float input)
        {
            float newValue = ClampValue(input);
            if (m_Value == newValue)
                return;
            m_Value = newValue;
            m_OnValueChanged.Invoke(newValue);
        }

        private float ClampValue(float input)
        {
            // Bounds may be given in either order; Unity clamps between the lower and the higher.
            float low = m_MinValue < m_MaxValue ? m_MinValue : m_MaxValue;
            float high = m_MinValue < m_MaxValue ? m_MaxValue : m_MinValue;
            float newValue = input < low ? low : (input > high ? high : input);
            if (m_WholeNumbers)
                newValue = (float)System.Math.Round(newValue);
            return newValue;
        }
    }
}
