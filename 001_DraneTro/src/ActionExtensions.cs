using System;

namespace DraneTro
{
    public static class ActionExtensions
    {
        /// <summary>
        /// Calls the action if it is set; a null action does nothing.
        /// </summary>
        public static void TryInvoke(this Action action)
        {
            if (action != null)
                action();
        }
    }
}
