/*
 * A ScrollRect that, on handheld devices or through Unity Remote, drags by the centre of up to two
 * touches and only while the finger count matches the count at the start of the gesture. Update
 * latches that starting count, and the drag handlers compare against it before passing a rewritten
 * event position to the base ScrollRect. On desktop, a private mode value chooses which mouse
 * buttons may drag. In that mode the right button is relabelled as left before forwarding. In the
 * drag handler the right button can also push the content directly, with the scroll position
 * clamped afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace DanielLochner.Assets.SimpleZoom
{
    public class MultiTouchScrollRect : ScrollRect
    {
        #region Fields
        /// <summary>
        /// Touch count seen when a gesture starts; 0 means no fingers are down. Only Update writes
        /// it.
        /// </summary>
        private int initialTouchCount = 0;
        /// <summary>
        /// Stored as the int of a MovementType and independent of the base movementType property;
        /// it is only set here, so desktop input always takes the Elastic branches.
        /// </summary>
        private int mInputMode = (int)(MovementType.Elastic);
        int minimumTouchCount = 1;
        int maximumTouchCount = 2;
        #endregion

        #region Properties
        /// <summary>
        /// Averages the positions of the first maximumTouchCount touches, e.g. touches at (100,200)
        /// and (300,400) give (200,300). A third touch is ignored.
        /// </summary>
        public Vector2 MultiTouchPosition
        {
            get
            {
                Vector2 center = Vector2.zero;
                for (int i = 0; i < Input.touchCount && i < maximumTouchCount; i++)
                    center += Input.touches[i].position;
                // The divisor is capped at 2 to match the loop, so it always equals the number of
                // positions summed.
                center /= Mathf.Clamp(Input.touchCount, 0, maximumTouchCount);
                return center;
            }
        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// Latches the finger count when the first touches land and keeps it until every finger is
        /// lifted. Adding or removing a finger mid-gesture therefore leaves it unchanged, which
        /// makes the drag handlers below stop forwarding.
        /// </summary>
        void Update()
        {
            if (SystemInfo.deviceType == DeviceType.Handheld || SimpleZoom.UsingUnityRemote)
            {
                if (Input.touchCount > 0 && initialTouchCount == 0)
                    initialTouchCount = Input.touchCount;
                else if (Input.touchCount == 0)
                    initialTouchCount = 0;
            }
        }
        public override void OnBeginDrag(PointerEventData eventData)
        {
            if (SystemInfo.deviceType == DeviceType.Handheld || SimpleZoom.UsingUnityRemote)
            {
                // Forwards only when at least one finger is down and the count still equals the
                // latched one. The event position is replaced by the touch centre so two-finger
                // drags pan smoothly.
                if (Input.touchCount >= minimumTouchCount && Input.touchCount == initialTouchCount)
                {
                    eventData.position = MultiTouchPosition;
                    base.OnBeginDrag(eventData);
                }
            }
            else if (SystemInfo.deviceType == DeviceType.Desktop)
            {
                // Unrestricted and Elastic pass the event straight through. Clamped forwards only
                // right-button drags.
                switch (mInputMode)
                {
                    case ((int)(MovementType.Unrestricted)):
                    case ((int)(MovementType.Elastic)):
                        base.OnBeginDrag(eventData);
                        return;
                    case ((int)(MovementType.Clamped)):
                        // The base ScrollRect reacts only to the left button, so the right button
                        // is relabelled as left to make it start a drag.
                        if (eventData.button == PointerEventData.InputButton.Right)
                        {
                            eventData.button = PointerEventData.InputButton.Left;
                            base.OnBeginDrag(eventData);
                        }
                        break;
                }
            }
        }
        public override void OnDrag(PointerEventData eventData)
        {
            if (SystemInfo.deviceType == DeviceType.Handheld || SimpleZoom.UsingUnityRemote)
            {
                if (Input.touchCount >= minimumTouchCount && Input.touchCount == initialTouchCount)
                {
                    eventData.position = MultiTouchPosition;
                    base.OnDrag(eventData);
                }
            }
            else if (SystemInfo.deviceType == DeviceType.Desktop)
            {
                switch (mInputMode)
                {
                    case ((int)(MovementType.Unrestricted)):
                        base.OnDrag(eventData);
                        return;
                    case ((int)(MovementType.Elastic)):
                        if (eventData.button == PointerEventData.InputButton.Right)
                        {
                            eventData.button = PointerEventData.InputButton.Left;
                            base.OnDrag(eventData);
                        }
                        else
                            base.OnDrag(eventData);
                        // While the right mouse button is held, the content is also moved by the
                        // raw pointer delta, on top of the base drag.
                        if (Input.GetMouseButton(1))
                        {
                            content.localPosition += new Vector3(eventData.delta.x, eventData.delta.y);
                            // Clamping to 0..1 keeps the content inside the scrollable range after
                            // that direct move.
                            normalizedPosition = new Vector2(Mathf.Clamp(normalizedPosition.x, 0, 1), Mathf.Clamp(normalizedPosition.y, 0, 1));
                        }
                        break;
                }
            }
        }
        public override void OnEndDrag(PointerEventData eventData)
        {
            if (SystemInfo.deviceType == DeviceType.Handheld || SimpleZoom.UsingUnityRemote)
            {
                // Unlike begin and drag, this skips the latched-count check, so ending the drag is
                // forwarded even after the finger count has changed.
                if (Input.touchCount >= minimumTouchCount)
                {
                    eventData.position = MultiTouchPosition;
                    base.OnEndDrag(eventData);
                }
            }
            else if (SystemInfo.deviceType == DeviceType.Desktop)
            {
                switch (mInputMode)
                {
                    case ((int)(MovementType.Unrestricted)):
                    case ((int)(MovementType.Elastic)):
                        base.OnEndDrag(eventData);
                        return;
                    case ((int)(MovementType.Clamped)):
                        if (eventData.button == PointerEventData.InputButton.Right)
                        {
                            eventData.button = PointerEventData.InputButton.Left;
                            base.OnEndDrag(eventData);
                        }
                        break;
                }
            }
        }
        #endregion
    }
}
