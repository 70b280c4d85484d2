using System;
using DraneTro.Async;
using UnityEngine;

namespace DraneTro.Arch.View
{
    /// <summary>
    /// View of one model. Render runs when a model is set and again whenever an atom it read
    /// changes; a null model renders nothing.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public abstract class UIView<TModel> : MonoBehaviour, IView<TModel>
    {
        private TModel m_model;
        private Mem<TModel> m_source;
        private bool m_hasSource;
        private IDisposable m_reaction;

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }

        /// <summary>
        /// Setting the model the view already shows does nothing; a new model first gets
        /// WillModelReset on the old one, then DidModelSet, then Render.
        /// </summary>
        public TModel model
        {
            get { return m_model; }
            set
            {
                if (!m_hasSource && m_reaction != null && ReferenceEquals(m_model, value))
                    return;

                Unbind();
                m_hasSource = false;
                m_source = default(Mem<TModel>);
                ChangeModel(value);
                Bind();
            }
        }

        /// <summary>
        /// The model is read from the source inside the render reaction, so when atoms read to
        /// build it change, the view takes the rebuilt model and renders it.
        /// </summary>
        public Mem<TModel> source
        {
            set
            {
                Unbind();
                m_hasSource = true;
                m_source = value;
                Bind();
            }
        }

        public virtual Future Show()
        {
            gameObject.SetActive(true);
            return Future.Value();
        }

        public virtual Future Hide()
        {
            gameObject.SetActive(false);
            return Future.Value();
        }

        public void ResetModel()
        {
            Unbind();
            m_hasSource = false;
            m_source = default(Mem<TModel>);
            ChangeModel(default(TModel));
        }

        protected virtual void Awake()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void OnDisable()
        {
        }

        private void OnDestroy()
        {
            Unbind();
        }

        /// <summary>
        /// Draws the model; called only while the model is not null.
        /// </summary>
        protected virtual void Render()
        {
        }

        protected virtual void DidModelSet()
        {
        }

        /// <summary>
        /// Called while the old model is still set, before it is replaced or dropped.
        /// </summary>
        protected virtual void WillModelReset()
        {
        }

        private void Bind()
        {
            if (m_hasSource || m_model != null)
                m_reaction = Atom.RunReaction(React);
        }

        private void Unbind()
        {
            if (m_reaction == null) return;
            m_reaction.Dispose();
            m_reaction = null;
        }

        private void React()
        {
            if (m_hasSource)
                ChangeModel(m_source.val);

            if (m_model != null)
                Render();
        }

        private void ChangeModel(TModel value)
        {
            if (ReferenceEquals(m_model, value))
                return;

            if (m_model != null)
                WillModelReset();

            m_model = value;

            if (m_model != null)
                DidModelSet();
        }
    }
}
