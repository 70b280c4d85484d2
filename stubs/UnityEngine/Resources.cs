// Stand-in for Unity's UnityEngine.Resources: reads the Resources folder (texts, .asset ScriptableObjects as JSON, .prefab JSON hierarchies); art gets blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public partial class Resources
    {
        private static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();
        /// <summary>
        /// Unity also loads .csv, .xml, .yaml, .html and other text files as TextAssets; this stub
        /// looks only for these three extensions, so loading a .csv or .xml file gives null here.
        /// </summary>
        private static readonly string[] TextExtensions = { ".json", ".txt", ".bytes" };

        /// <summary>UNITY_RESOURCES_PATH, else the Resources folder beside the running program.</summary>
        internal static string Root
        {
            get
            {
                var env = Environment.GetEnvironmentVariable("UNITY_RESOURCES_PATH");
                return string.IsNullOrEmpty(env) ? Path.Combine(AppContext.BaseDirectory, "Resources") : env;
            }
        }

        internal static void ResetCache() { s_cache.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            var type = systemTypeInstance ?? typeof(Object);
            path = (path ?? "").Replace('\\', '/').Trim('/');
            var any = type == typeof(Object);
            var wantsObject = type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            if (any || wantsObject)
            {
                var go = LoadPrefab(path);
                if (go != null) return any || type == typeof(GameObject) ? (Object)go : go.GetComponent(type);
                if (wantsObject) return null;
            }
            var isScriptable = typeof(ScriptableObject).IsAssignableFrom(type);
            if (any || isScriptable)
            {
                var so = LoadAsset(path, type);
                if (so != null) return so;
            }
            if (any || type == typeof(TextAsset))
            {
                var text = LoadText(path);
                if (text != null || type == typeof(TextAsset)) return text;
            }
            // Unity's Resources.Load gives null when no asset exists at the path; here a typed
            // load of any other concrete type, such as Load<Material>("Mats/None"), gets a blank
            // object named after the path whether or not a file exists, while an untyped Load of
            // that path, or a ScriptableObject type from outside the stubs assembly, gets null.
            if (any || type.IsAbstract || (isScriptable && type.Assembly != SerializedFields.StubsAssembly)) return null;
            return Placeholder(path, type);
        }

        private static string FileName(string path)
        {
            var i = path.LastIndexOf('/');
            return i < 0 ? path : path.Substring(i + 1);
        }

        private static Object Cached(string key, Func<Object> create)
        {
            Object o;
            if (s_cache.TryGetValue(key, out o) && Object.IsAlive(o)) return o;
            return create();
        }

        // ---- prefabs ----

        /// <summary>The prefab template (not in a scene, never awake); the same one for every load.</summary>
        private static GameObject LoadPrefab(string path)
        {
            var file = Path.Combine(Root, path + ".prefab");
            if (!File.Exists(file)) return null;
            return (GameObject)Cached(file, () =>
            {
                var json = JObject.Parse(File.ReadAllText(file));
                var root = new GameObject(FileName(path), true);
                s_cache[file] = root;
                var outer = s_localRefs;
                s_localRefs = new List<Action<GameObject>>();
                try
                {
                    FillGameObject(root, json);
                    foreach (var fix in s_localRefs) fix(root);
                }
                finally { s_localRefs = outer; }
                return root;
            });
        }

        // ---- references inside one prefab ----

        /// <summary>Fix-ups of the prefab being loaded, run once its whole hierarchy is built.</summary>
        private static List<Action<GameObject>> s_localRefs;

        /// <summary>
        /// A reference field given as "./Child/Grandchild" (or "." for the root), or an array/list of such
        /// strings, points inside the prefab being loaded: it is set once the hierarchy is built.
        /// </summary>
        internal static bool DeferLocalRef(object target, System.Reflection.FieldInfo f, JToken tok)
        {
            if (s_localRefs == null) return false;
            var type = f.FieldType;
            var many = type.IsArray || SerializedFields.IsListType(type);
            var elem = many ? SerializedFields.ElementType(type) : type;
            if (!typeof(Object).IsAssignableFrom(elem)) return false;
            var paths = many && tok is JArray ? tok.Select(t => t.Type == JTokenType.String ? (string)t : null).ToArray()
                : new[] { tok.Type == JTokenType.String ? (string)tok : null };
            if (paths.Length == 0 || paths.Any(p => p == null || (p != "." && !p.StartsWith("./")))) return false;
            s_localRefs.Add(root =>
            {
                var found = paths.Select(p => LocalObject(root, p, elem)).ToArray();
                if (!many) { f.SetValue(target, found[0]); return; }
                var list = type.IsArray ? Array.CreateInstance(elem, found.Length) : (System.Collections.IList)Activator.CreateInstance(type);
                for (var i = 0; i < found.Length; i++)
                    if (type.IsArray) list[i] = found[i]; else list.Add(found[i]);
                f.SetValue(target, list);
            });
            return true;
        }

        private static Object LocalObject(GameObject root, string path, Type type)
        {
            var t = root.transform;
            foreach (var part in path.Split('/').Skip(1).Where(p => p.Length > 0))
            {
                t = t.ChildList.FirstOrDefault(c => c.gameObject.name == part);
                if (t == null)
                {
                    Debug.LogError("Prefab " + root.name + ": no object at " + path);
                    return null;
                }
            }
            if (type == typeof(GameObject) || type == typeof(Object)) return t.gameObject;
            return t.gameObject.GetComponent(type);
        }

        /// <summary>A new object (child of parent, or a template root) built from {"name", "components", "children"}.</summary>
        internal static GameObject BuildGameObject(JObject json, GameObject parent, string defaultName)
        {
            var go = new GameObject(defaultName, true);
            if (parent != null) go.transform.SetParentRaw(parent.transform);
            FillGameObject(go, json);
            return go;
        }

        private static void FillGameObject(GameObject go, JObject json)
        {
            if (json["name"] != null) go.name = (string)json["name"];
            if (json["active"] != null) go.SetActiveRaw((bool)json["active"]);
            if (json["tag"] != null) go.tag = (string)json["tag"];
            var components = json["components"] as JObject;
            if (components != null)
            {
                var listed = new HashSet<Component>();
                foreach (var p in components.Properties())
                {
                    var type = TypeIndex.Find(p.Name);
                    if (type == null || !typeof(Component).IsAssignableFrom(type))
                    {
                        Debug.LogWarning("Prefab " + go.name + ": unknown component type " + p.Name);
                        continue;
                    }
                    Component c;
                    if (typeof(Transform).IsAssignableFrom(type)) c = go.AddComponent(type);
                    else c = go.ComponentList.FirstOrDefault(x => x.GetType() == type && !listed.Contains(x)) ?? go.AddComponent(type);
                    listed.Add(c);
                    var fields = p.Value as JObject ?? new JObject();
                    if (fields["enabled"] != null && c is Behaviour) ((Behaviour)c).m_enabled = (bool)fields["enabled"];
                    var ctx = new SerialJson.Context { owner = go, prefab = true };
                    ctx.chain.Add(type);
                    SerialJson.Populate(c, fields, ctx);
                }
            }
            var children = json["children"] as JArray;
            if (children != null)
                foreach (var child in children.OfType<JObject>()) BuildGameObject(child, go, "GameObject");
        }

        // ---- ScriptableObjects ----

        /// <summary>A ScriptableObject from JSON; "$type" names its concrete type, else the requested one.</summary>
        private static Object LoadAsset(string path, Type requested)
        {
            var file = Path.Combine(Root, path + ".asset");
            if (!File.Exists(file)) return null;
            var result = Cached(file, () =>
            {
                var json = JObject.Parse(File.ReadAllText(file));
                var type = json["$type"] != null ? TypeIndex.Find((string)json["$type"]) : requested;
                if (type == null || type.IsAbstract || !typeof(ScriptableObject).IsAssignableFrom(type))
                {
                    Debug.LogError("Resources: cannot tell the ScriptableObject type of " + path + ".asset");
                    return null;
                }
                var so = ScriptableObject.CreateBare(type);
                so.name = FileName(path);
                s_cache[file] = so;
                SerialJson.Populate(so, json, new SerialJson.Context());
                so.Enable();
                return so;
            });
            return requested.IsInstanceOfType(result) ? result : null;
        }

        // ---- texts and art ----

        private static TextAsset LoadText(string path)
        {
            foreach (var ext in TextExtensions)
            {
                var file = Path.Combine(Root, path + ext);
                if (!File.Exists(file)) continue;
                return (TextAsset)Cached(file, () =>
                {
                    var asset = new TextAsset(File.ReadAllBytes(file)) { name = FileName(path) };
                    s_cache[file] = asset;
                    return asset;
                });
            }
            return null;
        }

        /// <summary>Art has no files: a blank object of the type named after the path.</summary>
        private static Object Placeholder(string path, Type type)
        {
            var key = "placeholder:" + type.FullName + ":" + path;
            return Cached(key, () =>
            {
                Object o;
                if (typeof(ScriptableObject).IsAssignableFrom(type)) o = ScriptableObject.CreateInstance(type);
                else o = (Object)Activator.CreateInstance(type, true);
                o.name = FileName(path);
                s_cache[key] = o;
                return o;
            });
        }
    }
}
