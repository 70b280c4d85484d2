using System;

namespace DraneTro.Arch.View
{
    /// <summary>
    /// Names the prefab that shows models of the marked class in a collection.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class AttachViewAttribute : Attribute
    {
        public AttachViewAttribute(string prefabPath)
        {
            this.prefabPath = prefabPath;
        }

        public string prefabPath { get; private set; }
    }
}
