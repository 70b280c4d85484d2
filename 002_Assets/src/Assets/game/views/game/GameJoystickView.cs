/*
 * On-screen joystick that turns pointer input into a direction vector of length at most 1 and
 * passes it to the model's onMove. Awake caches rects and sizes. On press, a movable joystick
 * moves its background under the finger within clamped bounds. Dragging places the stick and
 * reports the scaled offset. Release or disable puts the background back at its start point, and
 * every pointer handler does nothing while the view is inactive or has no model.
 */
using DraneTro;
using DraneTro.Arch.View;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Assets.game.views.game
{
    public sealed class GameJoystickView : UIView<IGameJoystickViewModel>, IGameJoystickView, 
        IDragHandler, IPointerUpHandler, IPointerDownHandler
    {
        [SerializeField] private bool m_movable = true;
        /// <summary>
        /// Fraction of the stick's size that may extend past the background edge.
        /// </summary>
        [SerializeField, Range(0.0f, 1.0f)] private float m_joystickOverflow = 0.2f;
        /// <summary>
        /// Margin kept between the background and the area's edge when the background moves.
        /// </summary>
        [SerializeField] private Vector2 m_areaOffset = Vector3.one*10.0f;

        [SerializeField, NotNull] private RectTransform joystickArea;
        [SerializeField, NotNull] private Image joystickBG;
        [SerializeField, NotNull] private Image joystick;

        private RectTransform m_joystickRect;
        private RectTransform m_stickRect;

        private Vector2 m_joystickInitialPoint;

        private Vector2 m_areaSize;
        private Vector2 m_backSize;
        private Vector2 m_stickAreaSize;
        private Vector2 m_inverseStickAreaSize;

        protected override void Awake()
        {
            base.Awake();

            m_joystickRect = joystickBG.rectTransform;
            m_stickRect = joystick.rectTransform;

            // Home position, restored on release and on disable.
            m_joystickInitialPoint = m_joystickRect.anchoredPosition;

            m_areaSize = joystickArea.rect.size;
            m_backSize = m_joystickRect.rect.size;
            // Range the stick centre can travel: a background of 200 and a stick of 100 with
            // overflow 0.2 give 200 - 100*0.8 = 120 per axis.
            m_stickAreaSize = m_joystickRect.rect.size - m_stickRect.rect.size*(1.0f - m_joystickOverflow);

            // Cached reciprocals so OnDrag multiplies instead of dividing.
            m_inverseStickAreaSize = new Vector2(1.0f / m_stickAreaSize.x, 1.0f / m_stickAreaSize.y);
        }

        protected override void OnDisable()
        {
            m_joystickRect.anchoredPosition = m_joystickInitialPoint;
        }

        public void SetVisible(bool visible)
        {
            // Calls SetActive only on an actual change.
            if (visible != gameObject.activeSelf)
            {
                gameObject.SetActive(visible);
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if(isActiveAndEnabled == false || model == null) return;

            if (m_movable)
            {
                Vector2 localPos;
                if (RectTransformUtility.ScreenPointToLocalPointInRectangle(joystickArea, eventData.pressPosition, eventData.pressEventCamera, out localPos))
                {
                    // Offsets the press point by the stick's current anchored position.
                    Vector2 newPosition = localPos - m_stickRect.anchoredPosition;

                    // Example: an area of 400x300, a background of 200 and an offset of 10 give
                    // begin (110,110) and end (290,190).
                    Vector2 boundsBegin = m_backSize * 0.5f + m_areaOffset;
                    Vector2 boundsEnd = m_areaSize - boundsBegin;

                    // X is mirrored so it stays in [-end.x, -begin.x], for example [-290,-110],
                    // while Y stays in [begin.y, end.y], for example [110,190].
                    newPosition.x = -Mathf.Clamp(-newPosition.x, boundsBegin.x, boundsEnd.x);
                    newPosition.y = Mathf.Clamp(newPosition.y, boundsBegin.y, boundsEnd.y);

                    m_joystickRect.anchoredPosition = newPosition;
                }
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if(isActiveAndEnabled == false || model == null) return;
            m_joystickRect.anchoredPosition = m_joystickInitialPoint;
            // The stick recentres and a zero vector is sent so listeners see the input end.
            m_stickRect.anchoredPosition = Vector2.zero;
            model.onMove?.Invoke(Vector2.zero);
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (isActiveAndEnabled == false || model == null) return;

            Vector2 localPos;
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(m_joystickRect, eventData.position, eventData.pressEventCamera, out localPos))
            {
                // Maps the point to about -1..1 across the stick range: with a range of 120,
                // localPos (60,0) becomes (1,0) and (120,0) becomes (2,0).
                Vector2 position = Vector2.Scale(localPos, m_inverseStickAreaSize) * 2.0f;
                // Caps the length at 1 while keeping the direction, so (2,0) becomes (1,0);
                // shorter vectors pass unchanged.
                position = position.normalized * Mathf.Clamp(position.magnitude, 0.0f, 1.0f);

                // Converts back to pixels: (1,0) times 120, halved, puts the stick centre at x 60.
                m_stickRect.anchoredPosition = Vector2.Scale(position, m_stickAreaSize) * 0.5f;

                model.onMove?.Invoke(position);
            }
        }
    }
}
