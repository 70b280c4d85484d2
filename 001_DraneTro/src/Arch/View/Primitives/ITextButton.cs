using System;
using DraneTro.Async;

namespace DraneTro.Arch.View.Primitives
{
    /// <summary>
    /// Button model: a label and a click action.
    /// </summary>
    public interface ITextButton
    {
        IAtom<string> text { get; }

        Action onClick { get; }
    }
}
