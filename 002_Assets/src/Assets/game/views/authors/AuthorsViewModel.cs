/*
 * Empty IAuthorsViewModel implementation that gives the authors view a model to bind.
 */
namespace Assets.game.views.authors
{
    public class AuthorsViewModel : IAuthorsViewModel
    {
    }
}
