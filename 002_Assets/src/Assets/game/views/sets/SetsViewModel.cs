/*
 * Holds the sets collection model given at construction, exposed with a private setter.
 */
using DraneTro.Arch.View;
using DraneTro.Async;

namespace Assets.game.views.sets {
	public class SetsViewModel : ISetsViewModel {
		public DraneTro.Arch.View.ICollectionViewModel Sets { get; private set; }

		public SetsViewModel(ICollectionViewModel setsListModel) {
			Sets = setsListModel;
		}
	}
}
