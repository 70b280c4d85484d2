/*
 * Boots the app and relays Unity's frame callbacks to EngineLoopManager. Awake prepares the loops,
 * creates the router, registers it with Locator as IAppRouter, builds App around it, installs the
 * Unity logger factory and sets a preloader scene. Router and app are static, so one instance is
 * shared process-wide. Escape and the static Back forward to the router's active scene.
 */
using DraneTro.Logging;
using DraneTro.Logging.Unity;
using DraneTro.Unity;
using OEPFramework;
using Photon.Pun;
using UnityEngine;

namespace Assets.game.app
{
    public class GameLoop : MonoBehaviour
    {
        private static AppRouter m_router;
        internal static AppRouter router { get { return m_router; } }

        private static App m_app;
        internal static App app { get { return m_app; } }

        private void Awake()
        {
            Loops.Setup();

            m_router = new AppRouter();
            Locator.Register<IAppRouter>(m_router);

            m_app = new App(m_router);
            
            LogManager.factory = new UnityLoggerFactory();

            m_router.SetScene<PreloaderScene>(() => {
                return new PreloaderScene();
            }, null);
        }

        /// <summary>
        /// Stub scene: it reports Unknown state and both methods do nothing.
        /// </summary>
        private class PreloaderScene : DroppableBase, IAppScene
        {
            public SceneState sceneState { get { return SceneState.Unknown; } }

            /// <summary>
            /// Apply scene event to this scene
            /// </summary>
            public void ApplySceneEvent(SceneEvent sceneEvent) {

            }

            /// <summary>
            /// Go to previously visited scene.
            /// </summary>
            public void Back() {

            }
        }

        public static void Back()
        {
            // Needs Awake to have run; before that m_router is null and this throws
            // NullReferenceException.
            m_router.activeScene.Back();
        }

        private void FixedUpdate()
        {
            EngineLoopManager.Execute(Loops.FIXED_UPDATE);
        }

        private void OnGUI()
        {
            EngineLoopManager.Execute(Loops.LEGACY_GUI);
        }

        private void Update()
        {
            // Checked before the UPDATE loop, so back navigation happens before this frame's
            // update callbacks.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                Back();
            }

            EngineLoopManager.Execute(Loops.UPDATE);
        }

        private void LateUpdate()
        {
            EngineLoopManager.Execute(Loops.LATE_UPDATE);
        }

        private void OnApplicationPause(bool pauseStatus)
        {
        }

        private void OnApplicationQuit()
        {
            PhotonNetwork.Disconnect();
        }
    }
}
