// Stand-in for Unity's UnityEngine.SceneManagement: scenes are empty lists of root objects; loading one destroys all but DontDestroyOnLoad.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    /// <summary>A loaded scene: its name and its root objects in order.</summary>
    internal sealed class SceneData
    {
        internal string name;
        internal bool loaded = true;
        internal readonly List<GameObject> roots = new List<GameObject>();
    }

    public partial struct Scene
    {
        private readonly SceneData m_data;

        internal Scene(SceneData data) { m_data = data; }

        public string name { get { return m_data == null ? null : m_data.name; } }
        public bool isLoaded { get { return m_data != null && m_data.loaded; } }
    }

    public partial class SceneManager
    {
        private static readonly List<SceneData> s_scenes = new List<SceneData>();
        private static SceneData s_active;
        private static SceneData s_dontDestroy;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>The scene new objects go to; the first one is "Main".</summary>
        internal static SceneData ActiveSceneData
        {
            get
            {
                if (s_active == null)
                {
                    s_active = new SceneData { name = "Main" };
                    s_scenes.Add(s_active);
                }
                return s_active;
            }
        }

        private static SceneData DontDestroy
        {
            get { return s_dontDestroy ?? (s_dontDestroy = new SceneData { name = "DontDestroyOnLoad" }); }
        }

        public static Scene GetActiveScene() { return new Scene(ActiveSceneData); }

        /// <summary>Loads on the next frame.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            AsyncOperation.Track(op, () =>
            {
                Load(sceneName, mode);
                return true;
            });
            return op;
        }

        /// <summary>The loaded scenes' objects are destroyed, then an empty scene of that name becomes the active one.</summary>
        private static void Load(string name, LoadSceneMode mode)
        {
            Host.Boot();
            foreach (var scene in s_scenes.ToArray())
            {
                foreach (var root in scene.roots.ToArray()) Object.DestroyImmediate(root);
                scene.loaded = false;
                s_scenes.Remove(scene);
            }
            s_active = new SceneData { name = name };
            s_scenes.Add(s_active);
            if (sceneLoaded != null) sceneLoaded(new Scene(s_active), mode);
        }

        // ---- root bookkeeping for GameObject and Transform ----

        internal static void AddRoot(GameObject go, SceneData scene)
        {
            go.m_scene = scene;
            scene.roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            if (go.m_scene != null) go.m_scene.roots.Remove(go);
            go.m_scene = null;
        }

        internal static void MoveToDontDestroy(GameObject root)
        {
            if (root.m_scene == null || root.m_scene == DontDestroy) return;
            RemoveRoot(root);
            AddRoot(root, DontDestroy);
        }

        /// <summary>Roots of every loaded scene, then those kept by DontDestroyOnLoad.</summary>
        internal static IEnumerable<GameObject> AllRoots()
        {
            var list = new List<GameObject>();
            foreach (var s in s_scenes) list.AddRange(s.roots);
            if (s_dontDestroy != null) list.AddRange(s_dontDestroy.roots);
            return list;
        }

        internal static void Reset()
        {
            s_scenes.Clear();
            s_active = null;
            s_dontDestroy = null;
        }
    }
}
