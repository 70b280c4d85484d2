/*
 * Maps each item in the levels-map chapter list to a view id by its model type. It covers locked,
 * revealed and coming-soon chapters and both PvP promo states.
 */
using Assets.game.views.levelsMap.chapters;
using DraneTro.Arch.View;

namespace Assets.game.scenes.missionMap
{
    internal class LM_ChapterResolver : IViewResolver
    {
        public static readonly IViewResolver Instance = new LM_ChapterResolver();

        public string Resolve(IHasKey model)
        {
            if (model is ILMLockedChapter)
                return Defines.UI.LevelsMap_LockedChapter;

            if (model is ILMRevealedChapter)
                return Defines.UI.LevelsMap_RevealedChapter;

            if (model is ILMComingSoonChapter)
                return Defines.UI.LevelsMap_ComingSoonChapter;

            // The unlocked promo must be tested before the plain type check. Any other model gets
            // null.
            if (model is LMPvpPromo { unlocked: true })
                return Defines.UI.LevelsMap_PvpPromo;
            else if (model is LMPvpPromo)
                return Defines.UI.LevelsMap_PvpPromoLocked;
            
            return null;
        }
    }
}
