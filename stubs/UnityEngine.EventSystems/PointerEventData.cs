// Stand-in for Unity's UnityEngine.EventSystems.PointerEventData (engine not available here): the pointer state
// UserInput hands to pointer and drag handlers (positions in screen pixels, button, clicks, the object hit).
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2,
        }

        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        /// <summary>Mouse wheel movement; zero unless set.</summary>
        public Vector2 scrollDelta { get; set; }
        public InputButton button { get; set; }
        public int clickCount { get; set; }
        public bool dragging { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }

        public bool IsScrolling()
        {
            return scrollDelta.x != 0f || scrollDelta.y != 0f;
        }
    }
}
