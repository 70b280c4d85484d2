using DraneTro.Arch.View.Grids;

namespace Assets.game.views.levelsMap
{
    /// <summary>
    /// Level map grid view.
    /// It uses the <see cref="GridView"/> standard component.
    /// </summary>
    public sealed class LM_GridView : GridView
    {
    }
}
