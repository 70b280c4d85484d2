/*
 * Manages a stack of scenes, in which only the top scene is active. Pushing sends the new scene
 * Focus. An overlay push first pauses scenes from the top down through the first overlay scene,
 * while a normal push only sends Unfocus to the current top. Popping destroys the top scene, runs
 * its cleanup, resumes scenes if it was an overlay, and sends Focus to the new top. Subclasses
 * hook the virtual On methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DraneTro.Unity
{
    public class Router<TSceneBase> where TSceneBase : IScene
    {
        /// <summary>
        /// Peek throws InvalidOperationException on an empty stack, so this and activeScene need at
        /// least one scene.
        /// </summary>
        public Type activeSceneType => m_stack.Peek().type;

        public TSceneBase activeScene => m_stack.Peek().scene;

        public bool canRouteBack => m_stack.Count > 1;

        /// <summary>
        /// Drops every scene, the bottom one included, then pushes the new scene as an overlay.
        /// </summary>
        public void SetScene<TScene>(Func<TScene> sceneFactory, Action cleanUp = null)
            where TScene : TSceneBase
        {
            while (canRouteBack)
                RouteBackUnsafe();

            if (m_stack.Count > 0)
                RouteBackUnsafe();

            PushScene(sceneFactory, true, cleanUp);
        }

        public void PushScene<TScene>(Func<TScene> sceneFactory, bool overlay, Action cleanUp = null)
            where TScene : TSceneBase
        {
            var type = typeof(TScene);

            // Each scene type appears at most once. Pushing a type already on the stack first pops
            // everything above it and then the old instance itself.
            if (m_stack.Any(o => o.type == type))
            {
                while (activeSceneType != type)
                    RouteBackUnsafe();

                RouteBackUnsafe();
            }

            if (overlay) PauseScenes();
            else if (m_stack.Count >= 1) activeScene.ApplySceneEvent(SceneEvent.Unfocus);

            var scene = sceneFactory();
            var container = new SceneData(type, scene, overlay, cleanUp);
            m_stack.Push(container);

            scene.ApplySceneEvent(SceneEvent.Focus);
            OnCreated(scene);
        }

        /// <summary>
        /// Only the active scene may be removed, and never the last remaining one, so the call
        /// returns false rather than leaving the stack empty.
        /// </summary>
        public bool RouteBack(TSceneBase scene)
        {
            if (scene == null) throw new ArgumentNullException("scene", "Scene is null");

            if (!canRouteBack) return false;
            if (!activeScene.Equals(scene)) return false;

            RouteBackUnsafe();
            return true;
        }

        /// <summary>
        /// The order is Destroy, then cleanup, then OnDropped, then resume if the popped scene was
        /// an overlay, then Focus on the new top.
        /// </summary>
        private void RouteBackUnsafe()
        {
            var container = m_stack.Pop();
            container.scene.ApplySceneEvent(SceneEvent.Destroy);

            if (container.cleanUp != null) container.cleanUp();

            OnDropped(container.scene);

            if (container.overlay) UnpauseScenes();
            if (m_stack.Count >= 1)
            {
                activeScene.ApplySceneEvent(SceneEvent.Focus);
            }
        }

        private void PauseScenes()
        {
            // A stack enumerates from the top down. With B (not overlay) above A (overlay) above
            // Z, pushing an overlay pauses B and A and stops before Z.
            foreach (var container in m_stack)
            {
                container.scene.ApplySceneEvent(SceneEvent.Pause);

                OnPaused(container.scene);
                if (container.overlay) break;
            }
        }

        /// <summary>
        /// Walks the same range as PauseScenes, from the top through the first overlay scene, so it
        /// resumes what the matching overlay push paused.
        /// </summary>
        private void UnpauseScenes()
        {
            foreach (var container in m_stack)
            {
                container.scene.ApplySceneEvent(SceneEvent.Resume);

                OnResumed(container.scene);
                if (container.overlay) break;
            }
        }

        protected virtual void OnCreated(TSceneBase scene)
        {
        }

        protected virtual void OnDropped(TSceneBase scene)
        {
        }

        protected virtual void OnPaused(TSceneBase scene)
        {
        }

        protected virtual void OnResumed(TSceneBase scene)
        {
        }

        private readonly Stack<SceneData> m_stack = new Stack<SceneData>();

        private class SceneData
        {
            public Type type { get; private set; }
            public TSceneBase scene { get; private set; }
            public bool overlay { get; private set; }
            public Action cleanUp { get; private set; }

            public SceneData(Type type, TSceneBase scene, bool overlay, Action cleanUp = null)
            {
                this.type = type;
                this.scene = scene;
                this.overlay = overlay;
                this.cleanUp = cleanUp;
            }
        }
    }
}
