// Stand-in for TextMeshPro's TMPro.TMP_Text (package not available here): the base of TextMeshPro labels, holding
// their string and font size; `show` prints the string.
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        private string m_Text = "";
        private float m_FontSize = 36f;

        /// <summary>Null is stored as "".</summary>
        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public float fontSize
        {
            get { return m_FontSize; }
            set { m_FontSize = value; }
        }
    }
}
