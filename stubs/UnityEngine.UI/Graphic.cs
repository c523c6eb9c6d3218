// Stand-in for Unity's UnityEngine.UI.Graphic (engine not available here): the base of every drawn UI element.
// Nothing is drawn; it only keeps the tint colour that the game reads and writes.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        private Color m_Color = Color.white;

        /// <summary>Tint of the element; white by default, as in Unity.</summary>
        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }
}
