/*
 * Resolver for level items on the levels map: every model, whatever its type, maps to the single
 * LevelsMap_Level view.
 */
using Assets.game.views.levelsMap.gridItems;
using DraneTro.Arch.View;

namespace Assets.game.scenes.missionMap
{
    internal class LM_LevelResolver : IViewResolver
    {
        public static readonly IViewResolver Instance = new LM_LevelResolver();

        public string Resolve(IHasKey model)
        {
            return Defines.UI.LevelsMap_Level;
        }
    }
}
