using Assets.game.logic.account;
using DraneTro.Unity;
using Photon.Realtime;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace _GetOverIt.Content._Programmers.Scripts.Character
{
    /// <summary>
    /// Who drives a character: the local player, a remote player, or a bot with its AI model.
    /// </summary>
    public class CharacterModel : MonoBehaviour
    {
        public bool IsBot { get; set; }

        public bool IsBotActive { get; set; }

        public bool IsMyPlayer { get; set; }

        public string Nickname { get; set; }

        public BotAiModel BotAiModel { get; set; }

        public BotAiConfiguration AiConfiguration => BotAiModel.AiConfiguration;

        /// <summary>
        /// Publishes the account's active character, knife and box on the player under the short
        /// keys "c", "h" and "b" that other clients read the outfit from.
        /// </summary>
        public static void WriteProperties(Player player)
        {
            var account = Locator.Resolve<IAccount>();
            player.SetCustomProperties(new Hashtable
            {
                { "c", account.activeCharacter.value },
                { "h", account.activeKnife.value },
                { "b", account.activeBox.value }
            });
        }
    }
}
