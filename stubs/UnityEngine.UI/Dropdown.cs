// Stand-in for Unity's UnityEngine.UI.Dropdown (engine not available here): a list of options and the index of
// the chosen one. Setting value clamps it to the options and fires onValueChanged when it changes; with no options
// it is ignored, as in Unity.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public OptionData()
            {
            }

            public OptionData(string text)
            {
                this.text = text;
            }

            public string text { get; set; }
        }

        public class DropdownEvent : UnityEvent<int>
        {
        }

        private List<OptionData> m_Options = new List<OptionData>();
        private int m_Value;
        private DropdownEvent m_OnValueChanged = new DropdownEvent();

        public List<OptionData> options
        {
            get { return m_Options; }
            set { m_Options = value ?? new List<OptionData>(); }
        }

        public DropdownEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public int value
        {
            get { return m_Value; }
            set
            {
                if (m_Options.Count == 0)
                    return;
                int newValue = value < 0 ? 0 : (value > m_Options.Count - 1 ? m_Options.Count - 1 : value);
                if (m_Value == newValue)
                    return;
                m_Value = newValue;
                m_OnValueChanged.Invoke(m_Value);
            }
        }

        public void AddOptions(List<string> options)
        {
            foreach (string option in options)
                m_Options.Add(new OptionData(option));
        }

        /// <summary>Empties the list and sets value to 0 without firing onValueChanged, as Unity does.</summary>
        public void ClearOptions()
        {
            m_Options.Clear();
            m_Value = 0;
        }

        /// <summary>Redraws the chosen option; nothing is drawn here (UserInput's `show` reads the value).</summary>
        public void RefreshShownValue()
        {
        }
    }
}
