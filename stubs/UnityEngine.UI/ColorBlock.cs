// Stand-in for Unity's UnityEngine.UI.ColorBlock (engine not available here): the tints a Selectable takes in its
// states. Only the two the game sets are kept.
namespace UnityEngine.UI
{
    public struct ColorBlock
    {
        private Color m_NormalColor;
        private Color m_SelectedColor;

        public Color normalColor
        {
            get { return m_NormalColor; }
            set { m_NormalColor = value; }
        }

        public Color selectedColor
        {
            get { return m_SelectedColor; }
            set { m_SelectedColor = value; }
        }
    }
}
