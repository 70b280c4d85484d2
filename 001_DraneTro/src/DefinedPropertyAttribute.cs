/*
 * Marks a serialized field with a Type supplied where the attribute is declared.
 */
using System;
using UnityEngine;

namespace DraneTro
{
    public class DefinedPropertyAttribute : PropertyAttribute
    {
        public Type Type { get; }

        public DefinedPropertyAttribute(Type type)
        {
            Type = type;
        }
    }
}
