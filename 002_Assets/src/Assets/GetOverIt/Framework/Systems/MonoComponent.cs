/*
 * Keeps a per-type static list of enabled components. Each subclass adds itself when enabled and
 * removes itself when disabled.
 */
namespace Assets.GetOverIt.Framework.Systems
{
    using UnityEngine;

    /// <summary>
    /// The self-referencing type argument makes each subclass register under its own type, so each
    /// concrete type has a separate list.
    /// </summary>
    public abstract class MonoComponent<TMonoComponent>
        : MonoBehaviour, IMonoComponent
        where TMonoComponent : MonoComponent<TMonoComponent>
    {
        protected virtual void OnEnable()
        {
            MonoComponentCollection<TMonoComponent>.Register((TMonoComponent)this);
        }

        protected virtual void OnDisable()
        {
            MonoComponentCollection<TMonoComponent>.Unregister((TMonoComponent)this);
        }
    }
}
