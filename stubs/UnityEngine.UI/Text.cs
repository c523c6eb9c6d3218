// Stand-in for Unity's UnityEngine.UI.Text (engine not available here): a legacy UI label holding its string
// and font size; `show` prints the string.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        private string m_Text = "";
        private int m_FontSize = 14;

        /// <summary>The label's string; null is stored as "", as Unity does.</summary>
        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public int fontSize
        {
            get { return m_FontSize; }
            set { m_FontSize = value; }
        }
    }
}
