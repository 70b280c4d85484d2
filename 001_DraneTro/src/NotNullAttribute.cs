using UnityEngine;

namespace DraneTro
{
    /// <summary>
    /// Marks a serialized reference that must be assigned in the inspector.
    /// </summary>
    public class NotNullAttribute : PropertyAttribute
    {
    }
}
