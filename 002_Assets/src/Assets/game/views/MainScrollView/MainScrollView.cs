/*
 * View bound to IMainScrollModel that adds no behaviour, only exposing a ScrollSnap and a content
 * parent Transform as public fields.
 */
using DraneTro.Arch.View;
using UnityEngine.UI.Extensions;
using UnityEngine;
using DraneTro.Async;
using DraneTro;

namespace Assets.game.views.MainScrollView {
	public sealed class MainScrollView : UIView<IMainScrollModel> {
		public ScrollSnap ScrollSnap;
		public Transform ContentParent;
	}
}
