// Stand-in for TextMesh Pro's TMPro.TMP_InputField: holds its text; a change invokes
// onValueChanged. Typed text comes from the host or a test: ActivateInputField() focuses an active,
// interactable field, `text` is set, and DeactivateInputField() ends the edit of the focused field,
// invoking onEndEdit with the text.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public partial class TMP_InputField : Selectable
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        [SerializeField] private string m_Text = string.Empty;
        [SerializeField] private SubmitEvent m_OnEndEdit = new SubmitEvent();
        [SerializeField] private OnChangeEvent m_OnValueChanged = new OnChangeEvent();

        private bool m_Focused;

        public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } }

        public string text
        {
            get { return m_Text; }
            set
            {
                value = value ?? string.Empty;
                if (m_Text == value)
                    return;
                m_Text = value;
                m_OnValueChanged.Invoke(value);
            }
        }

        public void ActivateInputField()
        {
            if (isActiveAndEnabled && IsInteractable())
                m_Focused = true;
        }

        public void DeactivateInputField()
        {
            if (!m_Focused)
                return;
            m_Focused = false;
            m_OnEndEdit.Invoke(m_Text);
        }
    }
}
