/*
 * Empty model implementing IMainScrollModel; it carries no data or callbacks.
 */
using DraneTro;
using DraneTro.Async;

namespace Assets.game.views.MainScrollView {
	public class MainScrollModel : IMainScrollModel {
	}
}
