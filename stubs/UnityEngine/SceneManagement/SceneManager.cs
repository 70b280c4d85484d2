// Stand-in for Unity's UnityEngine.SceneManagement: scenes are empty lists of root objects; Single loads destroy all but DontDestroyOnLoad.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public enum UnloadSceneOptions { None = 0, UnloadAllEmbeddedSceneObjects = 1 }

    /// <summary>A loaded scene: its name and its root objects in order.</summary>
    internal sealed class SceneData
    {
        private static int s_nextHandle;
        internal readonly int handle = ++s_nextHandle;
        internal string name;
        internal int buildIndex;
        internal bool loaded = true;
        internal readonly List<GameObject> roots = new List<GameObject>();
    }

    public partial struct Scene
    {
        private readonly SceneData m_data;

        internal Scene(SceneData data) { m_data = data; }

        public int handle { get { return m_data == null ? 0 : m_data.handle; } }
        public string name { get { return m_data == null ? null : m_data.name; } }
        public string path { get { return m_data == null ? "" : "Assets/Scenes/" + m_data.name + ".unity"; } }
        public int buildIndex { get { return m_data == null ? -1 : m_data.buildIndex; } }
        public bool isLoaded { get { return m_data != null && m_data.loaded; } }
        public int rootCount { get { return m_data == null ? 0 : m_data.roots.Count; } }
        public bool IsValid() { return m_data != null; }

        public GameObject[] GetRootGameObjects() { return m_data == null ? new GameObject[0] : m_data.roots.ToArray(); }

        public void GetRootGameObjects(List<GameObject> rootGameObjects)
        {
            rootGameObjects.Clear();
            rootGameObjects.AddRange(GetRootGameObjects());
        }

        public static bool operator ==(Scene lhs, Scene rhs) { return lhs.handle == rhs.handle; }
        public static bool operator !=(Scene lhs, Scene rhs) { return lhs.handle != rhs.handle; }
        public override bool Equals(object other) { return other is Scene && ((Scene)other).handle == handle; }
        public override int GetHashCode() { return handle; }
    }

    public partial class SceneManager
    {
        private static readonly List<SceneData> s_scenes = new List<SceneData>();
        private static SceneData s_active;
        private static SceneData s_dontDestroy;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        /// <summary>The scene new objects go to; the first one is "Main" (build index 0).</summary>
        internal static SceneData ActiveSceneData
        {
            get
            {
                if (s_active == null)
                {
                    s_active = new SceneData { name = "Main", buildIndex = 0 };
                    s_scenes.Add(s_active);
                }
                return s_active;
            }
        }

        private static SceneData DontDestroy
        {
            get { return s_dontDestroy ?? (s_dontDestroy = new SceneData { name = "DontDestroyOnLoad", buildIndex = -1 }); }
        }

        public static int sceneCount { get { ActiveSceneData.GetType(); return s_scenes.Count; } }

        public static Scene GetActiveScene() { return new Scene(ActiveSceneData); }

        public static Scene GetSceneAt(int index) { ActiveSceneData.GetType(); return new Scene(s_scenes[index]); }

        public static Scene GetSceneByName(string name)
        {
            var data = s_scenes.FirstOrDefault(s => s.name == name);
            return data == null ? default(Scene) : new Scene(data);
        }

        public static bool SetActiveScene(Scene scene)
        {
            var data = s_scenes.FirstOrDefault(s => s.handle == scene.handle);
            if (data == null) return false;
            var old = ActiveSceneData;
            s_active = data;
            if (old != data && activeSceneChanged != null) activeSceneChanged(new Scene(old), new Scene(data));
            return true;
        }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { Load("Scene" + sceneBuildIndex, sceneBuildIndex, mode); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Load(sceneName, -1, mode); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) { return LoadAsync("Scene" + sceneBuildIndex, sceneBuildIndex, mode); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return LoadAsync(sceneName, -1, mode); }

        /// <summary>Loads on a later frame once allowSceneActivation is true; progress waits at 0.9 until then.</summary>
        private static AsyncOperation LoadAsync(string name, int buildIndex, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            AsyncOperation.Track(op, () =>
            {
                if (!op.allowSceneActivation)
                {
                    op.m_progress = 0.9f;
                    return false;
                }
                Load(name, buildIndex, mode);
                return true;
            });
            return op;
        }

        /// <summary>Makes an empty scene; in Single mode the other scenes' objects are destroyed first.</summary>
        private static void Load(string name, int buildIndex, LoadSceneMode mode)
        {
            Host.Boot();
            var old = ActiveSceneData;
            if (mode == LoadSceneMode.Single)
            {
                foreach (var scene in s_scenes.ToArray())
                {
                    foreach (var root in scene.roots.ToArray()) Object.DestroyImmediate(root);
                    scene.loaded = false;
                    s_scenes.Remove(scene);
                    if (sceneUnloaded != null) sceneUnloaded(new Scene(scene));
                }
            }
            var data = new SceneData { name = name, buildIndex = buildIndex };
            s_scenes.Add(data);
            if (mode == LoadSceneMode.Single)
            {
                s_active = data;
                Time.s_levelLoadTime = Time.s_time;
            }
            if (sceneLoaded != null) sceneLoaded(new Scene(data), mode);
            if (s_active != old && activeSceneChanged != null) activeSceneChanged(new Scene(old), new Scene(s_active));
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation();
            var data = s_scenes.FirstOrDefault(s => s.name == sceneName);
            AsyncOperation.Track(op, () =>
            {
                if (data != null) Unload(data);
                return true;
            });
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(Scene scene) { return UnloadSceneAsync(scene.name); }

        private static void Unload(SceneData data)
        {
            foreach (var root in data.roots.ToArray()) Object.DestroyImmediate(root);
            data.loaded = false;
            s_scenes.Remove(data);
            if (s_active == data) s_active = s_scenes.FirstOrDefault();
            if (sceneUnloaded != null) sceneUnloaded(new Scene(data));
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

        internal static IList<Transform> RootTransforms(GameObject go)
        {
            return go.m_scene == null ? new List<Transform> { go.transform } : go.m_scene.roots.Select(r => r.transform).ToList();
        }

        internal static void StoreRootTransforms(GameObject go, IList<Transform> order)
        {
            if (go.m_scene == null) return;
            go.m_scene.roots.Clear();
            go.m_scene.roots.AddRange(order.Select(t => t.gameObject));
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
