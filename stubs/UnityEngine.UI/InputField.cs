// Stand-in for Unity's UnityEngine.UI.InputField (engine not available here): an editable text. Setting text to a
// different value fires onValueChanged; UserInput's `type` sets the text and then fires onEndEdit, as finishing an
// edit does in Unity. A read-only field refuses typing, but code may still set its text.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        public class EndEditEvent : UnityEvent<string>
        {
        }

        private string m_Text = "";
        private bool m_ReadOnly;
        private OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        private EndEditEvent m_OnEndEdit = new EndEditEvent();

        public OnChangeEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public EndEditEvent onEndEdit
        {
            get { return m_OnEndEdit; }
            set { m_OnEndEdit = value; }
        }

        public bool readOnly
        {
            get { return m_ReadOnly; }
            set { m_ReadOnly = value; }
        }

        /// <summary>Null is stored as "".</summary>
        public string text
        {
            get { return m_Text; }
            set
            {
                string newText = value ?? "";
                if (m_Text == newText)
                    return;
                m_Text = newText;
                m_OnValueChanged.Invoke(m_Text);
            }
        }
    }
}
