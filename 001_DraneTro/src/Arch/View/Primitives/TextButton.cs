using System;
using DraneTro.Async;

namespace DraneTro.Arch.View.Primitives
{
    /// <summary>
    /// Plain ITextButton over a text atom and an action.
    /// </summary>
    public class TextButton : ITextButton
    {
        public TextButton(IAtom<string> text, Action onClick)
        {
            this.text = text;
            this.onClick = onClick;
        }

        public IAtom<string> text { get; private set; }

        public Action onClick { get; private set; }
    }
}
