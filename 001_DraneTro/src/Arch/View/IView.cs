using DraneTro.Async;
using UnityEngine;

namespace DraneTro.Arch.View
{
    public interface IView
    {
        RectTransform rectTransform { get; }

        /// <summary>
        /// Completes when the view is shown, after its show animation if it has one.
        /// </summary>
        Future Show();

        /// <summary>
        /// Completes when the view is hidden, after its hide animation if it has one.
        /// </summary>
        Future Hide();

        /// <summary>
        /// Drops the model (and source), so the view renders nothing until it gets a new one.
        /// </summary>
        void ResetModel();
    }
}
