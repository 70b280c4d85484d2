/*
 * Pools UI view GameObjects per Resources prefab path. Resolve hands out a pooled or new instance
 * and records the path it came from. Drop pushes it back onto that path's stack and clears its
 * model. Prefabs are loaded once and cached, and new instances start inactive. The extension
 * methods combine hiding with returning to the pool.
 */
using System.Collections.Generic;
using UnityEngine;
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.Pools;

namespace Assets.game.scenes
{
	public static class UIViewsExtensions
	{
		public static Future HideAndDrop(this IView view)
		{
			if(view == null) return Future.Value();

			// The drop waits for the hide future, whereas HideAndDropImmediate drops without
			// waiting.
			return view.Hide().Then(() => UIViews.Drop(view));
		}

		public static void HideAndDropImmediate(this IView view)
		{
			if(view == null) return;

			view.Hide();
			UIViews.Drop(view);
		}
	}

	public static class UIViews
	{
		private static Dictionary<string, GameObject> m_prefabs = new Dictionary<string, GameObject>();
		/// <summary>
		/// Maps each handed-out view to its prefab path; only views in here go back to the pool.
		/// </summary>
		private static Dictionary<IView, string> m_pathes = new Dictionary<IView, string>();

		private static Dictionary<string, Stack<GameObject>> m_gameObjects =
			new Dictionary<string, Stack<GameObject>>();

		public static Transform root { get; set; }

		public static void Preload(string prefabPath)
		{
			if (prefabPath == null)
				throw new System.ArgumentNullException("prefabPath");

			// Creates one inactive instance and parks it on the path's stack, so the next Resolve
			// pops it instead of instantiating.
			var go = InstantiateGO(prefabPath, null);
			ReturnGO(prefabPath, go);
		}

		public static TView Resolve<TView, TModel>(string prefabPath, TModel model, Transform root = null) where TView : IView<TModel>
		{
			if (model == null)
				throw new System.ArgumentNullException("model");

			var view = Resolve<TView>(prefabPath, root);
			view.model = model;
			return view;
		}

		public static TView Resolve<TView>(string prefabPath, Transform root = null) where TView : IView
		{
			if (prefabPath == null)
				throw new System.ArgumentNullException("prefabPath");

			// A null parent falls back to the shared root property.
			root = root ?? UIViews.root;

			TView view;

			if (m_gameObjects.TryGetValue(prefabPath, out Stack<GameObject> s) && s.Count > 0)
			{
				// Pooled objects are reparented without keeping world position, so their layout is
				// taken relative to the new parent.
				view = s.Pop().GetComponent<TView>();
				view.rectTransform.SetParent(root, worldPositionStays: false);
			}
			else
			{
				var go = InstantiateGO(prefabPath, root);
				view = go.GetComponent<TView>();
				if(view == null)
					throw new System.Exception(typeof (TView).Name + " not attached to " + prefabPath);
			}

			m_pathes.Add(view, prefabPath);
			// As last sibling the view draws above earlier children of the same parent.
			view.rectTransform.SetAsLastSibling();
			return view;
		}

		public static void Drop<TView>(TView view) where TView : IView
		{
			if (view == null)
				throw new System.ArgumentNullException("view");

			// Views not handed out by Resolve, or already dropped, are ignored, so dropping twice
			// is harmless.
			if (!m_pathes.TryGetValue(view, out string path))
				return;

			m_pathes.Remove(view);
			ReturnGO(path, view.rectTransform.gameObject);
			view.ResetModel();
		}

		private static GameObject InstantiateGO(string prefabPath, Transform parent)
		{
			// Resources.Load runs only on first use of a path; a missing prefab throws before
			// anything is cached.
			if(!m_prefabs.TryGetValue(prefabPath, out GameObject prefab))
			{
				prefab = Resources.Load<GameObject>(prefabPath);
				if(prefab == null)
					throw new System.Exception("prefab " + prefabPath + " not exists");

				m_prefabs.Add(prefabPath, prefab);
			}
			var go = GameObjectPool.Instantiate(prefab, parent, false);
			go.SetActive(false);
			return go;
		}

		private static void ReturnGO(string prefabPath, GameObject gameObject)
		{
			if(!m_gameObjects.TryGetValue(prefabPath, out Stack<GameObject> s))
			{
				m_gameObjects.Add(prefabPath, s = new Stack<GameObject>());
			}

			s.Push(gameObject);
		}
	}
}
