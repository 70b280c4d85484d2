using System;

namespace DraneTro.Arch.View
{
    /// <summary>
    /// State of the render in progress, read by views while they render or show.
    /// </summary>
    public static class ViewContext
    {
        private static int s_firstRenderDepth;

        /// <summary>
        /// True while a FirstRenderScope is open: views rendered now are rendered for the first
        /// time, so their items may play entry animations.
        /// </summary>
        public static bool FirstRender
        {
            get { return s_firstRenderDepth > 0; }
        }

        /// <summary>
        /// Index of the item a list or grid is placing now, counted from 0.
        /// </summary>
        public static int ChildIndex { get; internal set; }

        /// <summary>
        /// Scopes nest; FirstRender stays true until the outermost one is disposed.
        /// </summary>
        public static IDisposable FirstRenderScope()
        {
            s_firstRenderDepth++;
            return new Scope();
        }

        private sealed class Scope : IDisposable
        {
            public void Dispose()
            {
                s_firstRenderDepth--;
            }
        }
    }
}
