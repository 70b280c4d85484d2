/*
 * Animated lose-screen view. On each render it shows the level text and hands the backpack
 * collection to a horizontal items view. Its three buttons call the matching model methods.
 */
using System;
using Assets.game.views.collection;
using DraneTro;
using DraneTro.Arch.View;
using TMPro;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Assets.game.views.gameLose {
	public sealed class GameLoseView : UIAnimatedView<IGameLose> {
		public TMP_Text m_levelNumText;

		public CollectionHorizontalItemsView m_backpack;

		public Button m_reliveButton;
		public Button m_replayButton;
		public Button m_quitButton;

		protected override void Awake() {
			base.Awake();
			
			// Listeners are added once in Awake, and each reads model only when clicked, so a
			// model set later still receives the clicks.
			m_reliveButton.onClick.AddListener(() => model.OnRelive());
			m_replayButton.onClick.AddListener(() => model.OnReplay());
			m_quitButton.onClick.AddListener(() => model.OnQuit());
		}

		protected override void Render() {
			base.Render();
			
			m_levelNumText.text = model.levelNum.value;
			m_backpack.model = model.backpack;
		}
	}
}
