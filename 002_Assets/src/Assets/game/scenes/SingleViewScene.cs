/*
 * Scene base that owns one view taken from the UIViews pool. The view is shown on resume, hidden
 * on pause, and returned to the pool when the scene drops.
 */
using System;
using UnityEngine;
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.Unity;

namespace Assets.game.scenes
{
	internal abstract class SingleViewScene<TView, TViewModel> : AppSceneBase, ISceneWithView where TView : IView<TViewModel>
	{
		private TView m_view;

		public TView view
		{
			get
			{
				if (m_view == null)
					throw new InvalidOperationException("Cannot assecc view until CreateView() call");
				return m_view;
			}
		}

		public virtual string analyticsName { get { return string.Empty; } }

		#region unsafe
		IView ISceneWithView.view { get { return view; } }
		#endregion

		[Obsolete("CreateView(TModel) obsolete. Use CreateView(Func<BuildContext, TModel>) instead")]
		protected void CreateView(string viewPrefabPath, TViewModel viewModel, Transform parent = null)
		{
			// The fixed model is wrapped in a builder that ignores its context.
			CreateView(viewPrefabPath, context => viewModel, parent);
		}

		protected void CreateView(string viewPrefabPath, Func<BuildContext, TViewModel> viewModelBuilder, Transform parent = null)
		{
			if (m_view != null)
				throw new InvalidOperationException("View already created");
			
			m_view = UIViews.Resolve<TView>(viewPrefabPath, parent);

			using (ViewContext.FirstRenderScope())
			{
				// The builder is passed, not called here; it receives BuildContext.Instance
				// whenever the AtomPull evaluates it inside the memoized source.
				m_view.source = MemImport.Mem(new AtomPull<TViewModel>(() => viewModelBuilder(BuildContext.Instance)));
			}

			m_view.Show();
		}


		protected override void OnDrop()
		{
			base.OnDrop();
			// HideAndDrop returns the view to the pool after its hide completes.
			m_view.HideAndDrop();
		}

		protected override void OnPause()
		{
			base.OnPause();
			m_view.Hide();
		}

		protected override void OnResume()
		{
			base.OnResume();
			m_view.Show();
		}
	}

	public class BuildContext
	{
		/// <summary>
		/// The private constructor leaves Instance as the only BuildContext, handed to every
		/// view-model builder.
		/// </summary>
		internal static readonly BuildContext Instance = new BuildContext();

		private BuildContext() {}
	}
}
