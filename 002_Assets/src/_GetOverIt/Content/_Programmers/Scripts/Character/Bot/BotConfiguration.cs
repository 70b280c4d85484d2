using System.Collections.Generic;
using UnityEngine;

namespace _GetOverIt.Content._Programmers.Scripts.Character.Bot
{
    /// <summary>
    /// The bot AI models a PvP level set can use; a bot picks its model by Id.
    /// </summary>
    [CreateAssetMenu(menuName = "GO/PVP/BotConfiguration", fileName = "BotConfiguration")]
    public class BotConfiguration : ScriptableObject
    {
        [SerializeField] BotAiModel[] _botsAi = new BotAiModel[0];

        public IEnumerable<BotAiModel> BotsAi => _botsAi;
    }
}
