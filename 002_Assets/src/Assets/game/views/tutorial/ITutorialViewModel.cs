/*
 * Tutorial contract with one action: advancing on a next click.
 */
namespace Assets.game.views.tutorial {
    public interface ITutorialViewModel {
        void OnNextClick();
    }
}
