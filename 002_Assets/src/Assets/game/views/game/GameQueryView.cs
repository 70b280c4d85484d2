/*
 * Tip popup whose icon and texts are filled in for a tip id before it is shown; its model type is
 * plain object.
 */
using DraneTro.Arch.View;
using DraneTro;
using DraneTro.Async;
using DraneTro.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.game
{
    public sealed class GameQueryView : UIAnimatedView<object>, IGameQueryView
    {
        public TMP_Text m_titleText;
        public TMP_Text m_messageText;

        // ICON TIP
        public Image icon_tip;
        public Sprite[] iconForTips;

        public Future Show(int idTip)
        {
            // idTip is 1-based: id 3 uses iconForTips[2] and the keys GAME_QUERY_TITLE_3 and
            // GAME_QUERY_MESSAGE_3; 0, or a value above the array length, throws
            // IndexOutOfRangeException.
            icon_tip.sprite = iconForTips[idTip-1];            
            m_titleText.text = Localization.Localize("GAME_QUERY_TITLE_" + idTip);
            m_messageText.text = Localization.Localize("GAME_QUERY_MESSAGE_" + idTip);
            return Show();
        }
    }
}
