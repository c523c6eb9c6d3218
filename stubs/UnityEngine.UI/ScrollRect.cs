// Stand-in for Unity's UnityEngine.UI.ScrollRect (engine not available here): pans its content with a left-button
// drag. A drag begun with the left button moves content.localPosition by each OnDrag's delta (only along the
// enabled axes); other buttons are ignored, as Unity's ScrollRect does. normalizedPosition is a stored value: there
// is no layout to derive it from.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public enum MovementType
        {
            Unrestricted,
            Elastic,
            Clamped,
        }

        private RectTransform m_Content;
        private bool m_Horizontal = true;
        private bool m_Vertical = true;
        private MovementType m_MovementType = MovementType.Elastic;
        private Vector2 m_NormalizedPosition;
        private bool m_Dragging;

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        public bool horizontal
        {
            get { return m_Horizontal; }
            set { m_Horizontal = value; }
        }

        public bool vertical
        {
            get { return m_Vertical; }
            set { m_Vertical = value; }
        }

        public MovementType movementType
        {
            get { return m_MovementType; }
            set { m_MovementType = value; }
        }

        public Vector2 normalizedPosition
        {
            get { return m_NormalizedPosition; }
            set { m_NormalizedPosition = value; }
        }

        private bool IsDraggable(PointerEventData eventData)
        {
            return eventData.button == PointerEventData.InputButton.Left && enabled && gameObject.activeInHierarchy;
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (!IsDraggable(eventData))
                return;
            m_Dragging = true;
        }

        /// <summary>Moves the content only while a left drag begun here is on.</summary>
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!m_Dragging || !IsDraggable(eventData) || m_Content == null)
                return;
            float dx = m_Horizontal ? eventData.delta.x : 0f;
            float dy = m_Vertical ? eventData.delta.y : 0f;
            m_Content.localPosition = m_Content.localPosition + new Vector3(dx, dy, 0f);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;
            m_Dragging = false;
        }
    }
}
