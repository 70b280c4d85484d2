using System;
using System.Collections.Generic;
using Assets.game;

namespace DraneTro.Arch.View
{
    /// <summary>
    /// Resolver of collections built without one: the model class's AttachView path, or the answer
    /// of its AttachViewResolver; a class with neither has no view.
    /// </summary>
    internal sealed class AttributeViewResolver : IViewResolver
    {
        public static readonly IViewResolver Instance = new AttributeViewResolver();

        private readonly Dictionary<Type, IViewResolver> m_resolvers = new Dictionary<Type, IViewResolver>();

        public string Resolve(IHasKey model)
        {
            var type = model.GetType();

            var views = GetCustomAttributesHack<AttachViewAttribute>.GetCustomAttributes(type);
            if (views.Length > 0)
                return views[0].prefabPath;

            var resolvers = GetCustomAttributesHack<AttachViewResolverAttribute>.GetCustomAttributes(type);
            if (resolvers.Length == 0)
                return null;

            // One resolver instance per resolver type, created on first use.
            IViewResolver resolver;
            if (!m_resolvers.TryGetValue(resolvers[0].resolverType, out resolver))
            {
                resolver = (IViewResolver)Activator.CreateInstance(resolvers[0].resolverType);
                m_resolvers.Add(resolvers[0].resolverType, resolver);
            }
            return resolver.Resolve(model);
        }
    }
}
