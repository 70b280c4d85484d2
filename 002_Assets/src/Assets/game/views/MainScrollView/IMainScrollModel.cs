namespace Assets.game.views.MainScrollView {
	/// <summary>
	/// Model of the main menu pager; the pages bring their own models.
	/// </summary>
	public interface IMainScrollModel {
	}
}
