/*
 * Forwards clicks on a Unity UI Button to the clickEvent outlet. The listener is added in OnEnable
 * and removed in OnDisable, so clicks reach the outlet only while this component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using Klak.Wiring;

namespace ZalbeTor.Wiring.UI
{
    [NodeOptions(color=NodeOptions.Color.Orange)]
    [AddComponentMenu("Klak/Wiring/UI/Button")]
    public class UIButton : NodeBase
    {
        [SerializeField] private Button component;
        [SerializeField, Outlet] private VoidEvent clickEvent;

        private void OnEnable()
        {
            component.onClick.AddListener(OnClick);
        }

        private void OnDisable()
        {
            component.onClick.RemoveListener(OnClick);
        }

        private void OnClick()
        {
            clickEvent.Invoke();
        }
    }
}
