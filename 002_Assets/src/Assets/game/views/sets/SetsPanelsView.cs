/*
 * Scroll list view with no members of its own; SetsView assigns its collection model.
 */
using DraneTro.Arch.View.Lists;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.game.views.sets {
	public sealed class SetsPanelsView : ScrollListView {
	}
}
