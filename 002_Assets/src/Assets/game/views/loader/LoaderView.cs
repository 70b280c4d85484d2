/*
 * Drives a loading screen from LoaderViewModel. The cancel button calls the model's onCancel, and
 * Render copies the message and the cancel button's visibility. Update moves the slider toward the
 * model's progress every frame. Each new model resets the slider to zero and fills the version
 * label from Application.version.
 */
using DraneTro;
using DraneTro.Arch.View;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.loader
{
    public class LoaderView : UIAnimatedView<LoaderViewModel>
    {
        public Button m_cancel;
        public Slider m_progress;
        public TMPro.TMP_Text m_message;
        public float m_progressSpeed = 200f;
        public TMPro.TMP_Text m_versionText;
        public string m_versionFormat = "v{0}";
        
        protected override void Awake()
        {
            m_cancel.onClick.AddListener(() => model.onCancel.TryInvoke());
        }

        private void Update()
        {
            // Update runs every frame even before a model is bound, so it returns early until one
            // is set.
            if (model == null) return;

            var progress = model.progress.value;
            var value = m_progress.value;

            // A drop in progress snaps the slider down at once. A rise moves at most
            // m_progressSpeed units per second; at 200 and 60 fps that is about 3.3 per frame.
            var nextValue = progress < value ? progress : Mathf.MoveTowards(m_progress.value, progress, m_progressSpeed * Time.deltaTime);

            m_progress.value = nextValue;
        }

        protected override void DidModelSet()
        {
            base.DidModelSet();
            
            m_progress.value = 0f;
            // This text shows until the first Render replaces it with model.message.
            m_message.text = "LOADING";

            m_versionText.text = string.Format(m_versionFormat, Application.version);
        }

        protected override void Render()
        {
            base.Render();

            m_message.text = model.message.value;
            m_cancel.gameObject.SetActive(model.isCancellable.value);
        }
    }
}
