// Stand-in for Unity's UnityEngine.UI.ScrollRect (engine not available here): pans its content with a left-button
// drag. A drag begun with the left button moves content.localPosition by each OnDrag's delta; other buttons are
// ignored, as Unity's ScrollRect does. normalizedPosition is a stored value: there is no layout to derive it from.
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
        private Vector2 m_NormalizedPosition;
        private bool m_Dragging;

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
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
            m_Content.localPosition = m_Content.localPosition + new Vector3(eventData.delta.x, eventData.delta.y, 0f);
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;
            m_Dragging = false;
        }
    }
}
