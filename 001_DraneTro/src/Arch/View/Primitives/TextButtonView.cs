using TMPro;
using UnityEngine.UI;

namespace DraneTro.Arch.View.Primitives
{
    /// <summary>
    /// Button showing the model's text; a click runs the model's action at click time.
    /// </summary>
    public class TextButtonView : UIView<ITextButton>
    {
        public Button m_button;
        public TMP_Text m_text;

        protected override void Awake()
        {
            base.Awake();
            m_button.onClick.AddListener(() =>
            {
                if (model != null)
                    model.onClick.TryInvoke();
            });
        }

        protected override void Render()
        {
            base.Render();
            m_text.text = model.text.value;
        }
    }
}
