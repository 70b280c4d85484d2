/*
 * Shows a text label on a canvas that follows a world Transform. Initialize must run first with
 * the canvas and camera. UpdateView then assigns a target and text, and Release clears both. Every
 * frame, Update hides the label when there is no active target. Otherwise it shows the label and
 * projects the target's position into canvas space, adding a fixed offset.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GetOverIt.Character
{
    public class MessageView : UIBehaviour
    {
        private Canvas _canvas;

        /// <summary>
        /// Not read or written in this class; the offset actually applied is _messageOffset.
        /// </summary>
        private Vector2 _offset;

        private RectTransform _rect;
        private Camera _gameCamera;

        [SerializeField]
        private Vector3 _messageOffset;
        [SerializeField]
        private TextMeshProUGUI _label;

        public Transform Target { get; protected set; }

        public string Message { get; protected set; }

        /// <summary>
        /// Until this runs, _canvas is unset, and Update never moves the label.
        /// </summary>
        public void Initialize(Canvas canvas, Camera gameCamera)
        {
            _gameCamera = gameCamera;
            _rect = transform as RectTransform;
            _canvas = canvas;
        }

        public void UpdateView(Transform other, string message)
        {
            Target = other;
            Message = message;

            // The text is only assigned when it changes, so calling UpdateView every frame with
            // the same message does not reassign it.
            if (_label.text != Message)
            {
                _label.text = Message;            
            }
            
        }
        

        /// <summary>
        /// Clearing Target makes the next Update hide the label.
        /// </summary>
        public void Release()
        {
            Target = null;
            Message = string.Empty;
            _label.text = Message;
        }

        /// <summary>
        /// Hides the label while the target is missing or inactive and shows it again otherwise.
        /// It is repositioned only on frames where Target.hasChanged is set.
        /// </summary>
        private void Update()
        {
            if (!Target || !Target.gameObject.activeInHierarchy)
            {
                _label.gameObject.SetActive(false);
            }
            else
            {
                _label.gameObject.SetActive(true);
            }
            
            if (!_canvas || !Target || !Target.hasChanged)
            {
                return;
            }
           
            var canvasPosition = UiExtension.WorldToCanvasPoint(Target.position, _canvas, _gameCamera);
            _rect.anchoredPosition = canvasPosition + _messageOffset;
        }
    }
}
