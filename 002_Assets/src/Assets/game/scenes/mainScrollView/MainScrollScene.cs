/*
 * Hosts five child scenes as pages of one horizontal scroll-snap view and tracks one of them as
 * active. The constructor builds the children, parents their views into the snap container and
 * starts on the page given by a ScreenType, whose integer value is the page index. Page changes
 * from swiping or GoToScreen refocus the child, log analytics and switch the menu camera. Load
 * brings in the 3D menu scene and finds the MenuControl that the camera and profile calls need.
 * Lifecycle events are forwarded to the active child or to all children.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets._GetOverIt.Content._Programmers.Scripts;
using Assets._GetOverIt.Content._Programmers.Scripts.Character;
using Assets.game.logic.account;
using Assets.game.logic.analytics;
using Assets.game.scenes.main;
using Assets.game.views.MainScrollView;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI.Extensions;

namespace Assets.game.scenes.mainScrollView {

	class MainScrollScene : SingleViewScene<MainScrollView, IMainScrollModel> {
		readonly IAccount m_account = Locator.Resolve<IAccount>();
		readonly IAnalytics m_analytics = Locator.Resolve<IAnalytics>();

		readonly int m_startSceneIndex;
		/// <summary>
		/// Order matters: each child's array index is its page index and must match ScreenType,
		/// because activeScreen and GoToScreen convert between the two.
		/// </summary>
		readonly ISceneWithView[] m_scenes;
		/// <summary>
		/// Parallel to m_scenes; gives the name of the footer interaction logged for each page.
		/// </summary>
		readonly string[] m_sceneNames;
		ISceneWithView m_activeScene;
		
		/// <summary>
		/// Null until Load finishes; every use checks for null first.
		/// </summary>
		MenuControl m_menuController;

		public ScreenType activeScreen { get { return (ScreenType) Array.IndexOf(m_scenes, m_activeScene); } }

		public MainScrollScene(ScreenType screenType = ScreenType.Home) {
			m_startSceneIndex = (int)screenType;

			// Create MainScrollView.
			CreateView(Defines.UI.MainScrollView, CreateMainScrollModel());

			// Create child scenes.
			m_scenes = new ISceneWithView[5];
			m_scenes[0] = new store.StoreScene();
			m_scenes[1] = new collection.SetsScene(SetMenuControlActualProfile);
			m_scenes[2] = new main.MainMenuScene();
			m_scenes[3] = new collection.CollectionScene(SetMenuControlActualProfile);
			m_scenes[4] = new roulette.RouletteScene();
			
			m_sceneNames = new string[5];
			m_sceneNames[0] = "store";
			m_sceneNames[1] = "sets";
			m_sceneNames[2] = "main";
			m_sceneNames[3] = "collection";
			m_sceneNames[4] = "roulette";

			// Setup scroll snap.
			for (var i = 0; i < m_scenes.Length; ++i) {
				var scene = m_scenes[i];
				scene.view.rectTransform.SetParent(view.ScrollSnap.containerTransform, false);
			}

			// Initial page.
			m_activeScene = m_scenes[m_startSceneIndex];

			view.ScrollSnap.onPageChange += OnScrollSnapPageChange;
			view.ScrollSnap.Start();
			view.ScrollSnap.UpdateList();
			view.ScrollSnap.SetPage(m_startSceneIndex);
		}

		void OnScrollSnapPageChange(int pageIndex) {
			OnSelectionPageChanged(pageIndex);
			context.MainMenuScroll(pageIndex);
		}

		public Future Load(ProgressHandler progress) {
			return Future.Run(() => {
				var ret = new Completer();
				// The Completer's future resolves when the coroutine calls Complete, so the caller
				// waits for the scene load and the MenuControl lookup.
				Engine.StartCoroutine(LoadInternal(progress, ret));
				return ret.future;
			});
		}

		IEnumerator LoadInternal(ProgressHandler progress, Completer completer) {
			var scene = SceneManager.GetActiveScene();
			// The menu scene is loaded only when it is not already active, and it replaces the
			// current scene. The progress text is a rounded percentage: 0.456 shows LOADING 46%.
			if (scene.name != "Scene-Menu_Lightmap") {
				var op = SceneManager.LoadSceneAsync("Scene-Menu_Lightmap", LoadSceneMode.Single);
				while (!op.isDone) {
					progress.Invoke(op.progress, string.Format("LOADING {0}%", Mathf.RoundToInt(op.progress * 100)));
					yield return null;
				}
			}

			m_menuController = UnityEngine.Object.FindObjectOfType<MenuControl>();
			SetMenuControlActualProfile();

			completer.Complete();
		}
		
		public void GoToScreen(ScreenType screenType) {
			// Ignored unless this scene has focus. When the target is already the current page, no
			// page change happens, so the context is notified directly.
			if (sceneState != SceneState.Focus) return;
			var index = (int)screenType;
			if (index < 0 || index > m_scenes.Length) return;

			if (view.ScrollSnap.CurrentPage() != index) {
				view.ScrollSnap.ChangePage(index);
			}
			else {
				context.MainMenuScroll(index);
			}
		}
		
		void OnSelectionPageChanged(int index) {
			if (sceneState != SceneState.Focus) return;
			if (index < 0 || index > m_scenes.Length) return;

			// Only an actual switch unfocuses the old child and focuses the new one; analytics are
			// still logged when the same page is reselected.
			if (m_activeScene != m_scenes[index]) {
				m_activeScene.ApplySceneEvent(SceneEvent.Unfocus);
				m_activeScene = m_scenes[index];
				m_activeScene.ApplySceneEvent(SceneEvent.Focus);
			}
			m_analytics.FirstInteraction("footer_" + m_sceneNames[index]);
			m_analytics.TrackScreenOpen( m_scenes[index].analyticsName );
			
			// Like the profile setter, the camera is skipped while no MenuControl has been found.
			if (m_menuController == null) return;
			if (m_activeScene is collection.CollectionScene) {
				m_menuController.SetMainMenuCameraToFocus();
			}
			else {
				m_menuController.SetMainMenuCameraToPanaram();
			}
		}

		protected override void OnBack() {
			var title = "EXITGAME_POPUP_TITLE".Localize();
			var desc = "EXITGAME_POPUP_DESC".Localize();
			var okButton = "EXITGAME_POPUP_OK".Localize();
			var noButton = "EXITGAME_POPUP_NO".Localize();

			router.Alert(title, desc, true, noButton, okButton) // No, Yes
			      .Then(button => {
						if (button == AlertButton.Negative) {
							Application.Quit();
						}
					});
		}

		protected override void OnFocus() {
			base.OnFocus();
			// Focus goes only to the active child, while pause, resume and destroy reach every
			// child.
			m_activeScene.ApplySceneEvent(SceneEvent.Focus);
		}


		protected override void OnFocusLost() {
			base.OnFocusLost();
			m_activeScene.ApplySceneEvent(SceneEvent.Unfocus);
		}

		protected override void OnResume() {
			base.OnResume();
			foreach (var scene in m_scenes) {
				scene.ApplySceneEvent(SceneEvent.Resume);
			}
			// Reapplies the account's active character, knife and box to the 3D menu.
			SetMenuControlActualProfile();
		}

		protected override void OnPause() {
			// Children are paused before the base scene and resumed after it in OnResume.
			foreach (var scene in m_scenes) {
				scene.ApplySceneEvent(SceneEvent.Pause);
			}
			base.OnPause();
		}

		protected override void OnDrop() {
			view.ScrollSnap.onPageChange -= OnScrollSnapPageChange;
			foreach (var scene in m_scenes) {
				scene.ApplySceneEvent(SceneEvent.Destroy);
			}
			base.OnDrop();
		}

		void SetMenuControlActualProfile() {
			// Does nothing until Load has found a MenuControl. The sets and collection scenes also
			// receive this method as a callback.
			if (m_menuController == null) return;
            var profile = new CharacterProfile(m_account.activeCharacter.value, m_account.activeKnife.value, m_account.activeBox.value);
            m_menuController.SetCharacterProfile(profile);
		}
		
		IMainScrollModel CreateMainScrollModel() {
			return new MainScrollModel();
		}
	}

}
