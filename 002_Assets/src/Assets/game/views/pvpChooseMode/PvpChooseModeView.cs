/*
 * Renders the PvP mode chooser. Render writes the name, rating and stats texts from PvpChooseMode
 * and gives each of the three mode item models to its own PvpChooseModeItemView through source.
 * The edit-profile button forwards to the model's onEditProfile.
 */
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.pvpChooseMode
{
    public class PvpChooseModeView : UIAnimatedView<PvpChooseMode>
    {
        /// <summary>
        /// These are inspector references marked NotNull; Render writes to them with no null
        /// checks.
        /// </summary>
        [Header("Texts")]
        [SerializeField, NotNull]
        private TMPro.TMP_Text m_userName;

        [SerializeField, NotNull]
        private TMPro.TMP_Text m_ratingText;
        
        [SerializeField, NotNull]
        private TMPro.TMP_Text m_statsText;

        [Header("Buttons")]
        [SerializeField, NotNull]
        private Button m_editProfileButton;

        /// <summary>
        /// There is one child tile view per mode, each fed by the matching Mem field of the model.
        /// </summary>
        [Header("items")]
        [SerializeField, NotNull]
        private PvpChooseModeItemView m_race;
        
        [SerializeField, NotNull]
        private PvpChooseModeItemView m_deadRace;
        
        [SerializeField, NotNull]
        private PvpChooseModeItemView m_royalRace;
        
        protected override void Awake()
        {
            m_editProfileButton.Click(() => model.onEditProfile);
        }

        protected override void Render()
        {
            base.Render();

            m_userName.text = model.userName;
            m_ratingText.text = model.rating;
            m_statsText.text = model.stats;

            // Assigning source hands the child its Mem-wrapped item model; the child view then
            // renders the tile itself.
            m_race.source = model.race;
            m_deadRace.source = model.deadRace;
            m_royalRace.source = model.royalRace;
        }
    }
}
