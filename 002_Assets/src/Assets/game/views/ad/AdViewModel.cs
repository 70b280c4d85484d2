/*
 * Stateless ad view model that exposes one shared instance, so callers need not create their own.
 */
namespace Assets.game.views.ad
{
    public class AdViewModel
    {
        public static readonly AdViewModel Instance = new AdViewModel();
    }
}
