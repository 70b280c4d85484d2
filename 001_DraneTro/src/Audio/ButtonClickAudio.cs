/*
 * Plays the inherited m_player sound each time a pointer click reaches this UI element.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.UI;
 
namespace DraneTro.Audio {
	public class ButtonClickAudio : AudioPlayerComponent, IPointerClickHandler {
		public void OnPointerClick(PointerEventData eventData) {
			m_player.Play();
		}
	}
}
