/*
 * Runs a level session. Awake makes sure the networking manager is connected, and the Start
 * coroutine joins a room when offline, spawns the local networked character at the scene's
 * StartPoint, then sets up the camera and input controls before marking itself ready. Gameplay
 * code calls its methods to raise events for coins, checkpoints, doors, chests and queries. Its
 * other methods pause play through a bit mask that also stops the play timer, and handle death,
 * revival and winning.
 */
using GetOverIt.Character;
using Assets._GetOverIt.Content._Programmers.Scripts.Character;
using _GetOverIt.Content._Programmers.Scripts.Character;
using DraneTro;
using DraneTro.Async;
using UnityEngine;
using System.Collections;

using Photon.Pun;
using Assets.game;


public class GameControl : MonoBehaviourPun
{
	#region PauseMask
	/// <summary>
	/// Flags combine: each pause reason owns one bit, so several can be active at once, and the
	/// game stays paused until all of them are cleared.
	/// </summary>
	public enum PauseMask { Gameplay = 1, Chest = 1 << 1, Query = 1 << 2, Death = 1 << 3 }
	#endregion

	public delegate void CoinsAdded(int coins, Vector3 position);
	public delegate void CheckpointSaved(int id);
	public delegate void DoorOpened();
	public delegate void ChestOpened(int id, Chest.Kind type);
	public delegate void ChestClosed(int id, Chest.Kind type);
	public delegate void QueryOpened(int id);
	public delegate void QueryClosed(int id);
	public delegate void CharacterDead();

	public event CoinsAdded coinsAdded;
	public event CheckpointSaved checkpointSaved;
	public event DoorOpened doorOpened;
	public event ChestOpened chestOpened;
	public event ChestClosed chestClosed;
	public event QueryOpened queryOpened;
	public event QueryClosed queryClosed;
	public event CharacterDead characterDead;

	[NotNull] public ChestSystem m_chestSystem;

	/// <summary>
	/// Null until Start has spawned the character; SetPaused, SetCharacterProfile and Revive all
	/// dereference it.
	/// </summary>
	public Assets._GetOverIt.Content._Programmers.Scripts.Character.CharacterController Character { get; private set; }
	public CharacterControls CharacterControls { get; private set; }

	Camera _camera;

	public float time { get { return m_timeSeconds; } }

	/// <summary>
	/// Set only at the end of Start, after Character and CharacterControls exist.
	/// </summary>
	public bool ready { get; private set; }

    void Awake()
    {
		var pvp = PvpManager.instance;

		// When no connection exists yet, Connect(true) is called and logged as going offline.
		// Start and OnDestroy then branch on pvp.offlineMode.
		if ( !pvp.IsConnectedAndReady )
        {
			Debug.Log("Level loaded without connect. Go offline mode");
			pvp.Connect(true);

		}
    }

	System.Collections.IEnumerator Start()
	{
		Debug.Log("GameControl START");
		
		var pvp = PvpManager.instance;
		if ( pvp.offlineMode && !pvp.InRoom )
        {
			pvp.JoinOrCreateRandomRoom(GameType.Offline.ToString());

			// Spawning waits until the room is joined, because PhotonNetwork.Instantiate needs a
			// room.
			yield return new WaitUntil(() => pvp.InRoom);
        }

		var startPoint = FindObjectOfType<StartPoint>();
		var startPointTransform = startPoint.transform;
		var startPosition = startPointTransform.position;
		var startRotation = startPointTransform.rotation;
		// Spawned through the network so other clients get a copy; this client then claims it as
		// its own player and sets its nickname.
		var character = PhotonNetwork.Instantiate("CharacterGame", startPosition, startRotation, 0);
		
		var view = character.GetComponent<CharacterView>();

		view.Model.IsMyPlayer = true;
		view.PhotonView.TakeOwnership();
		view.Model.Nickname = PhotonNetwork.LocalPlayer.NickName;
        Debug.LogFormat("PLAYER NAME : {0}", PhotonNetwork.LocalPlayer.NickName);

		Character = character.GetComponent<Assets._GetOverIt.Content._Programmers.Scripts.Character.CharacterController>();
		
		InitializeCamera(Character.transform);
		
		CharacterControls = new GameObject("CharacterControls").AddComponent<CharacterControls>();
		CharacterControls.Create(_camera, Character);
		ready = true;
		pvp.Ready();
	}

	void InitializeCamera(Transform characterTransform)
	{
		Camera cameraPrefab = Resources.Load<Camera>("MainCamera");
		
		// The prefab's local position serves as an offset from the character, so the camera starts
		// at its authored relative spot.
		_camera = Instantiate(cameraPrefab, cameraPrefab.transform.localPosition + characterTransform.position, cameraPrefab.transform.rotation).GetComponent<Camera>();
		_camera.GetComponent<CameraFollow>().SetTarget(characterTransform);
	}

	void OnDestroy()
	{
		Debug.Log("GameControl OnDestroy");
		var pvp = PvpManager.instance;
		// Only an offline session is torn down here; online sessions keep their room and
		// connection.
		if ( pvp.offlineMode )
        {
			pvp.LeaveRoomAndDisconnect();
		}
	}

	void Update()
	{
		UpdateTimer();
	}

	void UpdateTimer()
	{
		if (IsPaused())
			return;

		// Unscaled delta keeps the timer independent of Time.timeScale; it stops only while a
		// pause bit is set.
		m_timeSeconds += Time.unscaledDeltaTime;
	}

	PauseMask m_pauseMask = 0;
	public bool IsPaused() { return m_pauseMask != 0; }
	public bool IsPaused(PauseMask mask) { return (m_pauseMask & mask) != 0; }
	/// <summary>
	/// Example: pausing Chest and then Gameplay gives mask 3, and unpausing Chest leaves 1, so the
	/// game is still paused. Only the Gameplay bit toggles the character controller.
	/// </summary>
	public void SetPaused(PauseMask mask, bool paused)
	{
		if (paused)
			m_pauseMask |= mask;
		else
			m_pauseMask &= ~mask;

		if ((mask & PauseMask.Gameplay) != 0)
		{
			if (paused)
			{
				Character.DeactivateController();
			}
			else
			{
				Character.ActivateController();
			}
		}
	}

	float m_timeSeconds = 0;

	public void SetCharacterProfile(CharacterProfile characterProfile)
	{
		Character.SetProfile(characterProfile);
	}

	public void UnlockChest(int chestId)
	{
		m_chestSystem.UnlockById(chestId);
	}

	public void OpenDoor(Assets._GetOverIt.Content._Programmers.Scripts.Character.CharacterController player)
	{
		// The event is copied to a local before the null check, so it cannot become null between
		// the check and the call.
		var handler = doorOpened;
		if (handler != null)
			handler.Invoke();

		// Win runs half a second after the door event fires.
		Timer.Delayed(0.5f, () => Win(player));
	}

	public void AddCoin(int count, Vector3 atWorldPosition)
	{
		var handler = coinsAdded;
		if (handler != null)
		{
			// Listeners receive a screen-space point rather than the world position, and the
			// conversion happens only when someone is subscribed.
			var screenPoint = _camera.WorldToScreenPoint(atWorldPosition);
			handler.Invoke(count, screenPoint);
		}
	}

	/// <summary>
	/// Called by a checkpoint the player enters; listeners hear its id.
	/// </summary>
	public void SaveCheckpoint(int id)
	{
		var handler = checkpointSaved;
		if (handler != null)
			handler.Invoke(id);
	}

	public void OpenChest(int id, Chest.Kind type)
	{
		var handler = chestOpened;
		if (handler != null)
			handler.Invoke(id, type);
	}

	public void CloseChest(int id, Chest.Kind type)
	{
		var handler = chestClosed;
		if (handler != null)
			handler.Invoke(id, type);
	}

	public void OpenQuery(int id)
	{
		var handler = queryOpened;
		if (handler != null)
			handler.Invoke(id);
	}

	public void CloseQuery(int id)
	{
		var handler = queryClosed;
		if (handler != null)
			handler.Invoke(id);
	}

	public void Revive()
	{
		Character.GetComponentInChildren<CharacterDeath>().Revive();
	}

	public void OnDead()
	{
		// Controls are disabled before listeners hear of the death; OnRevive enables them again.
		CharacterControls.enabled = false;

		var handler = characterDead;
		if (null != handler) handler();
	}

	public void OnRevive()
	{
		CharacterControls.enabled = true;
	}

	void Win(Assets._GetOverIt.Content._Programmers.Scripts.Character.CharacterController character)
	{
		character.DeactivateController();
		// Requires a WinAnimations component in the character's children.
		var winAnimations = character.GetComponentInChildren<WinAnimations>();
		winAnimations.Win();
	}
}
