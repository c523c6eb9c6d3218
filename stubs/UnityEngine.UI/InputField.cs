// Stand-in for Unity's UnityEngine.UI.InputField (engine not available here): an editable text. UserInput's `type`
// sets the text and then fires onEndEdit, as finishing an edit does in Unity. A read-only field refuses typing, but
// code may still set its text.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        public class EndEditEvent : UnityEvent<string>
        {
        }

        private string m_Text = "";
        private bool m_ReadOnly;
        private EndEditEvent m_OnEndEdit = new EndEditEvent();

        public EndEditEvent onEndEdit
        {
            get { return m_OnEndEdit; }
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
            set { m_Text = value ?? ""; }
        }
    }
}
