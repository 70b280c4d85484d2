using System;
using System.Collections.Generic;
using UnityEngine;

namespace DraneTro.Arch.View
{
    /// <summary>
    /// Item prefabs of collections, loaded from Resources once per path.
    /// </summary>
    internal static class ViewPrefabs
    {
        private static readonly Dictionary<string, IView<IHasKey>> s_prefabs = new Dictionary<string, IView<IHasKey>>();

        /// <summary>
        /// The prefab view the resolver names for the model; null when it names none.
        /// </summary>
        public static IView<IHasKey> For(IViewResolver resolver, IHasKey model)
        {
            var path = resolver.Resolve(model);
            if (path == null)
                return null;

            // A cached prefab unloaded since (it compares equal to null) is loaded again.
            IView<IHasKey> view;
            if (!s_prefabs.TryGetValue(path, out view) || (view as UnityEngine.Object) == null)
            {
                var prefab = Resources.Load<GameObject>(path);
                if (prefab == null)
                    throw new Exception("prefab " + path + " not exists");

                view = prefab.GetComponent<IView<IHasKey>>();
                if (view == null)
                    throw new Exception("no keyed view attached to " + path);

                s_prefabs[path] = view;
            }
            return view;
        }

        /// <summary>
        /// Size of the item for the model: the keyed view's CalcSize, else the view's size.
        /// </summary>
        public static Vector2 SizeOf(IView<IHasKey> view, IHasKey model)
        {
            var keyed = view as IKeyedView;
            return keyed != null ? keyed.CalcSize(model) : view.rectTransform.rect.size;
        }
    }
}
