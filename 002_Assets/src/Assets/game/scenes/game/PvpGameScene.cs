/*
 * Loads a PvP match. It connects to Photon through PvpManager, charges the selected mode's energy
 * fee, joins or creates a random room of the bundle's type, and loads the level over the network.
 * It then runs the base loading to find GameControl, registers callbacks, sets the character
 * profile and opens the PvP game route. Cancellation is allowed until the room join resolves and
 * denied afterwards. A connection failure shows an alert whose dismissal cancels loading.
 */
using System.Collections;
using DraneTro.Arch;
using DraneTro.Localization;
using DraneTro.Unity;
using Assets.game.model.levels;
using Assets.game.logic.energy;
using Photon.Pun;
using UnityEngine;
using UnityEngine.SceneManagement;
using _GetOverIt.Content._Programmers.Scripts.Character;

namespace Assets.game.scenes.game
{
    class PvpGameScene : GameScene
    {
        /// <summary>
        /// Seconds between connection polls, and between checks for the alert being dismissed.
        /// </summary>
        private float ConnectionDelay = 1.0f;		
		private readonly PvpGameBundle _bundle;
        private readonly EnergyLogic _energyLogic = Locator.Resolve<EnergyLogic>();

        public PvpGameScene(PvpGameBundle bundle)
        {
            _bundle = bundle;
        }

        protected override IEnumerator LoadInternal(ProgressHandler progress, SceneLoadToken token)
        {
            token.AllowCancellation();
            var pvp = PvpManager.instance;

            progress(0f, "PVP_LOADING_CONNECT");
			yield return WaitConnection(_bundle.SelectedLevel, progress, pvp, token);

            // Cancellation here happens before energy is spent, so nothing needs undoing.
            if (token.isCancellationRequested)
            {
                yield break;
            }

            // Energy is charged only after the connection is ready. If there is not enough, the
            // token is marked cancelled and loading stops.
            if (!_energyLogic.TryUseEnergy(_bundle.SelectedMode.EnergyFee))
            {
                token.SetCancelled();
                yield break;
            }

            progress(0f, "PVP_LOADING_FINDGAME");

	        // With this set, Photon makes clients in the room load the level the master client
	        // loads via PhotonNetwork.LoadLevel.
	        PhotonNetwork.AutomaticallySyncScene = true;
            CharacterModel.WriteProperties(pvp.Player);
            yield return new WaitUntil(() => token.isCancellationRequested || pvp.IsConnectedToMaster);

            if (token.isCancellationRequested)
            {
                PvpManager.instance.Disconnect();
                yield break;
            }
			
            Debug.Log("Photon JoinOrCreateRandomRoom");
            bool joinResult = pvp.JoinOrCreateRandomRoom(_bundle.Type.ToString());
            // Stops waiting when the join call returned false, cancellation is requested, or the
            // player is in a room. With joinResult false, !(false && …) is true, so it exits at
            // once.
            yield return new WaitUntil(() => !(joinResult && !token.isCancellationRequested) || pvp.InRoom);

            token.DenyCancellation();
            if (!joinResult || token.isCancellationRequested)
            {
                PvpManager.instance.Disconnect();
                yield break;
            }

            progress(0f, "PVP_LOADING_LOADLEVEL");
            yield return LoadLevel(progress, _bundle.SelectedLevel.Level);

            progress(0f, "PVP_LOADING_CREATEAREA");
            yield return base.LoadInternal(progress, token);
            if (m_game == null) yield break;

			RegisterGameCallbacks();
            SetCharacterProfile();

            Locator.Resolve<IAppRouter>().OpenPvpGame(_bundle);
        }		

        IEnumerator WaitConnection(PvPLevelDef level, ProgressHandler progress, PvpManager pvp, SceneLoadToken token)
        {
			// Loops until PvpManager is connected and ready or the token is cancelled. isOffline
			// and isDisconnected are read before any alert, so the reconnect branch uses the
			// values from the start of the pass.
			while (pvp.IsConnectedAndReady == false && token.isCancellationRequested == false)
            {
                bool isOffline = pvp.ErrorStatus == PvPErrorStatus.MaxCCUReached;
                bool isDisconnected = pvp.ConnectionStatus == ConnectionStatus.Disconnect;
				
                if (pvp.ErrorStatus == PvPErrorStatus.ConnectionFail)
                {
                    progress(0f, "PVP_LOADING_FAILCONNECT");
                    bool waitForAlert = true;
                    string title = "PVP_SERVERNOTRESPONDING_TITLE".Localize();
                    string message = "PVP_SERVERNOTRESPONDING_MESSAGE".Localize();
                    string ok = "PVP_SERVERNOTRESPONDING_OK".Localize();

                    // Dismissing the alert cancels the token, so the outer loop ends at its next
                    // condition check.
                    router.Alert(title, message, false, ok, null, alertMode:AlertMode.Default)
                        .Then(() =>
                        {
                            token.SetCancelled();
                            waitForAlert = false;
                        });

                    while (waitForAlert)
                    {
                        yield return new WaitForSeconds(ConnectionDelay);
                    }
                }

                // While a connection attempt is in progress, wait and poll again. Once
                // disconnected, reconnect, in offline mode if the CCU limit was hit.
                if (!isDisconnected)
                    yield return new WaitForSeconds(ConnectionDelay);
                else
                    pvp.Connect(isOffline);
            }
        }

		protected override IEnumerator LoadLevel(ProgressHandler progress, string scene)
        {
			Debug.LogFormat("Load PVP scene {0}", scene);
            // Only the master client starts the networked load; its progress comes from
            // PhotonNetwork.LevelLoadingProgress.
            if (PhotonNetwork.IsMasterClient)
            {
                PhotonNetwork.LoadLevel(scene);
                while (PhotonNetwork.LevelLoadingProgress < 1f)
                {
                    progress(PhotonNetwork.LevelLoadingProgress, string.Format("LOADING {0}%", Mathf.RoundToInt(PhotonNetwork.LevelLoadingProgress * 100f)));
                    yield return null;
                }
            }
            else
            {
                // Pausing the message queue keeps incoming network messages from being handled
                // before the synced scene has loaded. The default Scene reports isLoaded false
                // until the sceneLoaded handler stores the new one.
                PhotonNetwork.IsMessageQueueRunning = false;
                Scene loadedScene = default(Scene);
                UnityEngine.Events.UnityAction<Scene, LoadSceneMode> onLoaded = (x, mode) => loadedScene = x;
                SceneManager.sceneLoaded += onLoaded;
				yield return new WaitUntil(() => loadedScene.isLoaded);
                SceneManager.sceneLoaded -= onLoaded;
            }
            // Resumes message processing on both the master and non-master paths.
            PhotonNetwork.IsMessageQueueRunning = true;
        }
    }
}
