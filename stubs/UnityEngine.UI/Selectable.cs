// Stand-in for Unity's UnityEngine.UI.Selectable (engine not available here): the base of the UI controls.
// Keeps interactable (UserInput leaves a non-interactable control alone) and the colour block; Select() does
// nothing, since there is no keyboard focus or navigation here.
namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        private bool m_Interactable = true;
        // Unity's default block: white when normal, light grey (245/255) when selected.
        private ColorBlock m_Colors = new ColorBlock
        {
            normalColor = Color.white,
            selectedColor = new Color(245f / 255f, 245f / 255f, 245f / 255f, 1f)
        };

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public ColorBlock colors
        {
            get { return m_Colors; }
            set { m_Colors = value; }
        }

        public virtual void Select()
        {
        }
    }
}
