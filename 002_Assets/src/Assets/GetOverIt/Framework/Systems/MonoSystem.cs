/*
 * Gives a system behaviour read access to the shared static list of registered components of its
 * type, as kept by MonoComponentCollection.
 */
namespace Assets.GetOverIt.Framework.Systems
{
    using System.Collections.Generic;
    using UnityEngine;

    public abstract class MonoSystem<TMonoComponent>
        : MonoBehaviour
        where TMonoComponent : IMonoComponent
    {
        protected List<TMonoComponent> components
        {
            get
            {
                return MonoComponentCollection<TMonoComponent>.components;
            }
        }
    }
}
