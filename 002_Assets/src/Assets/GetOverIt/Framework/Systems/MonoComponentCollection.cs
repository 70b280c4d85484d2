/*
 * Holds one static list per type argument. MonoComponent adds and removes entries as components
 * enable and disable, and MonoSystem reads the list.
 */
namespace Assets.GetOverIt.Framework.Systems
{
    using System.Collections.Generic;

    public static class MonoComponentCollection<TMonoSystemComponent>
        where TMonoSystemComponent : IMonoComponent
    {
        /// <summary>
        /// Returns the live list, so callers see later registrations and can change it.
        /// </summary>
        public static List<TMonoSystemComponent> components
        {
            get
            {
                return m_components;
            }
        }

        public static void Register(TMonoSystemComponent component)
        {
            // Add does no duplicate check.
            m_components.Add(component);
        }

        public static void Unregister(TMonoSystemComponent component)
        {
            // Remove deletes only the first match and does nothing if the component is absent.
            m_components.Remove(component);
        }

        static List<TMonoSystemComponent> m_components
            = new List<TMonoSystemComponent>();
    }
}
