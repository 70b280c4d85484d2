namespace Assets.game.views.authors
{
    /// <summary>
    /// Model of the credits screen, which binds no data.
    /// </summary>
    public interface IAuthorsViewModel
    {
    }
}
