/*
 * Holds the references and settings for one PvP match and gives live views over
 * CharacterView.CharacterViews and the Photon player list. Each list property runs its query again
 * on every read and returns a new list. User is resolved from Locator when the object is
 * constructed.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.game;
using Assets.game.logic.account;
using Assets.game.scenes.pvpChooseMode;
using Assets.game.scenes.pvpGame;
using Assets.game.views.pvpGame;
using DraneTro.Unity;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using _GetOverIt.Content._Programmers.Scripts.Character;

public class PvPRoomData
{
    private CharacterView _player;
    /// <summary>
    /// Reading this while Settings is null throws a NullReferenceException.
    /// </summary>
    public int MaxPlayersLimit => Settings.MaxPlayersCount;
    public PvPSettings Settings;
    public PvpGameBundle PvpGameBundle;
    public FinishPoint EndPoint;
    public PvpGame PvPUiModel;
    public PvPGameCanvas PvPGameCanvas;
    public Transform StartPoint;
    public Camera GameCamera;

    public IReadOnlyList<CharacterView> Players => CharacterView.CharacterViews.Where(x => !x.IsBot).ToList();

    /// <summary>
    /// Null when no view is marked as the local player.
    /// </summary>
    public CharacterView Player => CharacterView.CharacterViews.FirstOrDefault(x => x.IsMyPlayer);

    public IReadOnlyList<CharacterView> Bots => CharacterView.CharacterViews.Where(x => x.IsBot).ToList();

    public IReadOnlyList<CharacterView> RealPlayers => CharacterView.CharacterViews.Where(x => !x.IsBot).ToList();

    public Player[] PhotonPlayers => PhotonNetwork.PlayerList;

    /// <summary>
    /// Counts players in the Photon room, while AllPlayersCount counts every local CharacterView,
    /// bots included.
    /// </summary>
    public int RealPlayersCount => PhotonNetwork.PlayerList.Length;

    public int AllPlayersCount => CharacterView.CharacterViews.Count;

    public IAccount User = Locator.Resolve<IAccount>();

    public bool IsFirstPvPBattle = false;
}
