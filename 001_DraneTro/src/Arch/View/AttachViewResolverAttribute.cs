using System;

namespace DraneTro.Arch.View
{
    /// <summary>
    /// Names an IViewResolver type that picks the prefab for each model of the marked class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class AttachViewResolverAttribute : Attribute
    {
        public AttachViewResolverAttribute(Type resolverType)
        {
            this.resolverType = resolverType;
        }

        public Type resolverType { get; private set; }
    }
}
