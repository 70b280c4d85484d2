using System;
using DraneTro.Async;

namespace DraneTro.Arch.View.Primitives
{
    public interface ITextButton
    {
        IAtom<string> text { get; }

        Action onClick { get; }
    }
}
