/*
 * Animated PvP game view. Render assigns the joystick model and status text, and Update places
 * player icons along a progress track every frame. Each entry of the model's progress list gets
 * one icon, cloned from _otherPlayerIcon on demand and kept in _playerIcons for reuse. Spare icons
 * are disabled rather than destroyed, and the player's own icon is positioned from MyProgress
 * last.
 */
using Assets.game.views.game;
using DraneTro;
using DraneTro.Arch.View;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Assets.game.views.pvpGame {
	public class PvpGameView : UIAnimatedView<IPvpGame> {
		[SerializeField][NotNull] private GameJoystickView m_joystickView;

		[Header("Texts")]
		[SerializeField][NotNull] private TMP_Text m_statusText;
		[SerializeField][NotNull] private Image _myPlayerIcon;
		[SerializeField][NotNull] private Image _otherPlayerIcon;
		[SerializeField][NotNull] private RectTransform _fillRect;

		[Header("Sliders")]
		[SerializeField][NotNull] private Slider m_progressSlider;

		private RectTransform _sliderRectTransform;
		private Func<float> m_progress;

		private int _previous;
		/// <summary>
		/// Pool of cloned icons that grows but never shrinks; index i holds the icon for progress
		/// entry i.
		/// </summary>
		private List<Image> _playerIcons = new List<Image>();
		public IGameJoystickView joystick => m_joystickView;

		protected override void Awake() {
			_sliderRectTransform = m_progressSlider.transform as RectTransform;
		}

		protected override void WillModelReset() {
			base.WillModelReset();

			m_progress = null;
		}

		protected override void Render() {
			base.Render();
			m_joystickView.model = model.joystick;
			m_statusText.text = model.status.value;
		}

		private void Update() {
			UpdateProgress();
		}

		private void UpdateProgress() {
			// Update runs every frame, so it returns early until a model and its progress list exist.
			if (model == null || model.Progress == null || model.Progress.value == null) return;

			List<float> currentProgress = model.Progress.value;

			for (int i = 0; i < currentProgress.Count; i++) {
				Image icon;
				// Clones only when the pool is too short for index i; for example, with 2 pooled
				// icons and 3 entries, i = 2 creates the third.
				if (_playerIcons.Count - 1 < i) {
					// Clones are parented to the slider's transform at the template icon's world
					// position.
					Image newIcon = Instantiate(_otherPlayerIcon, _otherPlayerIcon.transform.position, Quaternion.identity, m_progressSlider.transform);
					newIcon.gameObject.SetActive(true);
					_playerIcons.Add(newIcon);
				}
				icon = _playerIcons[i];
				icon.enabled = true;
				SetProgressPosition(icon, currentProgress[i]);
			}

			// Icons beyond the current entry count stay pooled but hidden; for example, 3 pooled
			// icons and 1 entry disables indices 1 and 2.
			int toDisable = currentProgress.Count;
			for (int i = toDisable; i < _playerIcons.Count; i++) {
				_playerIcons[i].enabled = false;
			}

			SetProgressPosition(_myPlayerIcon, model.MyProgress.value);
		}

		/// <summary>
		/// Maps progress to an x offset along the fill rect's width. Mathf.Lerp clamps t to 0..1,
		/// so with width 200, progress 0.5 gives x = 100 and 1.5 gives 200. Only x changes and y is
		/// kept.
		/// </summary>
		private void SetProgressPosition(Image icon, float progress) {
			float width = _fillRect.rect.width;
			float pos = Mathf.Lerp(0f, width, progress);
			RectTransform currentRect = icon.rectTransform;
			currentRect.anchoredPosition = new Vector2(pos, currentRect.anchoredPosition.y);
		}

		/// <summary>
		/// Sets the slider value directly, independent of the icon positioning done in
		/// UpdateProgress.
		/// </summary>
		public void Progress(float progress) {
			m_progressSlider.value = progress;
		}
	}
}
