// Stand-in for Unity's UnityEngine.UI.Scrollbar (engine not available here): a handle position from 0 to 1.
namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        private float m_Value;

        /// <summary>Clamped to 0..1.</summary>
        public float value
        {
            get { return m_Value; }
            set { m_Value = Mathf.Clamp01(value); }
        }
    }
}
