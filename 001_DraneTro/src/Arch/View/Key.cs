/*
 * Wraps a string as a value-type key, so it can index dictionaries such as GridView's places map;
 * strings convert to it implicitly.
 */
using System;

namespace DraneTro.Arch.View
{
    /// <summary>
    /// Identity of a view model: lists keep one view per key, and two keys are equal when their
    /// strings are.
    /// </summary>
    public struct Key : IEquatable<Key>
    {
        private readonly string m_value;

        public Key(string value)
        {
            m_value = value;
        }

        public static Key Of(string value)
        {
            return new Key(value);
        }

        public static implicit operator Key(string value)
        {
            return new Key(value);
        }

        public bool Equals(Key other)
        {
            // The comparison is ordinal, so case matters and "Item" and "item" are different keys;
            // two null keys, as in default(Key), are equal.
            return string.Equals(m_value, other.m_value, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            return obj is Key && Equals((Key)obj);
        }

        public override int GetHashCode()
        {
            // Null hashes to 0, which matches Equals treating two nulls as equal.
            return m_value == null ? 0 : m_value.GetHashCode();
        }

        public static bool operator ==(Key a, Key b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(Key a, Key b)
        {
            return !a.Equals(b);
        }

        public override string ToString()
        {
            // A default Key returns null here.
            return m_value;
        }
    }
}
