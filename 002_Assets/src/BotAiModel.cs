/*
 * Asset-menu ScriptableObject pairing an Id and a difficulty with its own bot AI configuration
 * instance.
 */
using _GetOverIt.Content._Programmers.Scripts.Character.Bot;
using UnityEngine;

[CreateAssetMenu(menuName = "GO/PVP/BotAiModel", fileName = "BotAiModel")]
public class BotAiModel : ScriptableObject
{
    public int Id;
    public BotDifficulty BotDifficulty = BotDifficulty.Medium;
    public BotAiConfiguration AiConfiguration = new BotAiConfiguration();
}
