using System;

namespace DraneTro.DropSystem
{
    /// <summary>
    /// The named drop has nothing to give (or does not exist).
    /// </summary>
    public class NoDropException : Exception
    {
        public NoDropException(string dropName)
            : base("No drop: " + dropName)
        {
        }
    }
}
