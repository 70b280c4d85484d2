using System.Linq;
using _GetOverIt.Content._Programmers.Scripts.Character;
using Lexic;
using Photon.Pun;
using UnityEngine;

namespace Assets.game.scenes.pvpGame
{
	/// <summary>
	/// Fills a race with the game's own bots on the master client: while the room waits, a bot
	/// joins every few seconds at the start point until the race holds MaxPlayersLimit characters.
	/// </summary>
	public class PvPBotState
	{
		private const string BotPrefab = "CharacterGame";

		/// <summary>
		/// Seconds between two bots joining, picked at random in this range.
		/// </summary>
		private static readonly Vector2 JoinDelay = new Vector2(1f, 3f);

		private readonly PvPRoomData _room;

		private NameGenerator _names;

		private float _nextBotTime = -1f;

		public PvPBotState(PvPRoomData room)
		{
			_room = room;
		}

		/// <summary>
		/// The first call only starts the clock, so real players get a moment to join first. A mode
		/// that does not allow bots gets none.
		/// </summary>
		public void UpdateBots()
		{
			if (!_room.PvpGameBundle.SelectedMode.AllowBots)
			{
				return;
			}

			if (_nextBotTime < 0f)
			{
				ScheduleNextBot();
				return;
			}

			if (Time.time < _nextBotTime || _room.AllPlayersCount >= _room.MaxPlayersLimit)
			{
				return;
			}

			AddBot();
			ScheduleNextBot();
		}

		private void ScheduleNextBot()
		{
			_nextBotTime = Time.time + Random.Range(JoinDelay.x, JoinDelay.y);
		}

		/// <summary>
		/// The bot belongs to this client, runs a random AI model of the level's configuration and
		/// shows a made-up name.
		/// </summary>
		private void AddBot()
		{
			var models = _room.PvpGameBundle.BotConfiguration.BotsAi.ToArray();
			if (models.Length == 0)
			{
				return;
			}

			if (!_names)
			{
				_names = new GameObject("BotNames").AddComponent<NameGenerator>();
			}

			var bot = PhotonNetwork.Instantiate(BotPrefab, _room.StartPoint.position, Quaternion.identity, 0);
			var view = bot.GetComponent<CharacterView>();
			view.Model.IsBot = true;
			view.Model.BotAiModel = models[Random.Range(0, models.Length)];
			view.Model.Nickname = _names.GetNextRandomName();
			view.Model.IsBotActive = true;
			view.CharacterBotControls.Activate();
		}
	}
}
