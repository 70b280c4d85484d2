/*
 * Sealed animated UI view over IAuthorsViewModel, with no members of its own.
 */
using DraneTro.Arch.View;

namespace Assets.game.views.authors
{
    public sealed class AuthorsView : UIAnimatedView<IAuthorsViewModel>
    {
    }
}
