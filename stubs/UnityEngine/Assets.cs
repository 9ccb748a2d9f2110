// Stand-in for the Unity engine (UnityEngine.AssetBundle, Resources, AsyncOperation and its requests): a bundle
// is a folder, art is a blank placeholder, a prefab is built from the game's classes and an optional view file.
//
// A bundle is the folder <streamingAssetsPath>/Android/<bundle>; Resources is the folder <program>/Resources.
//   LoadAsset<TextAsset>(n)   the file n.* (any extension) as text; null if there is none.
//   LoadAsset<GameObject>(n)  a prefab: a blank GameObject n carrying the game's MonoBehaviour named n (if one
//                             exists), shaped by the view file n.json when there is one.
//   a ScriptableObject type   a new instance, its fields set from n.json.
//   any other asset type      (Sprite, Material, AudioClip, ...) a blank placeholder named n, one per name.
// Resources.Load gives null where no file <path>.* is there (for prefabs and ScriptableObjects: <path>.json).
//
// Without a view, a prefab's serialized fields (public or [SerializeField]) are filled as a scene would hold
// something there: a reference to a GameObject or component is a child object named after the field carrying that
// component (its own fields filled the same way, except that a type already being built on the same path is left
// null); a reference to an asset is a blank asset named after the field; a [Serializable] class is a new instance;
// an array or list is empty (an array of values that the field initialiser made is kept); a value keeps its default.
//
// A view is a JSON object that describes one GameObject:
//   "<field>": value          a serialized field of a component on the object (of any of them that has it):
//       1 / "text" / true           a value field; an enum by name or number
//       {"x": 1, "y": 2}            a struct (Vector2, Vector3, Color {"r","g","b","a"}, Rect), field by field
//       "Name"                      a reference: the child object of that name or path (made if missing) with the
//                                   field's component; for Sprite and other assets a blank asset of that name
//       {view}                      a reference: that placeholder's own view ("name" names it; "$type" gives a
//                                   subclass); a [Serializable] class or a ScriptableObject: its fields
//       [...]                       an array or list: names or views for references, values or objects otherwise
//       null                        the reference stays null
//   "children": {"<name>": {view}}  child objects, as the code finds them with transform.Find
//   "components": ["Button"]        components to add (engine or game class names); at the root of a prefab this
//                                   list replaces the class named after the prefab ([] gives none)
//   "active": false                 the object starts inactive
// Example, Resources/NorvarioDebugPanel.json:
//   {"components": [], "children": {"DebugPanel": {"children": {
//       "BtnItem": {"components": ["Button"]}, "BtnGroup": {}, "Btn_Close": {"components": ["Button"]}}}}}
// and a bundle prefab with a field "public Image[] m_Covers;" and "public int m_Count;":
//   {"m_Count": 3, "m_Covers": ["Cover0", "Cover1", {"name": "Cover2", "color": {"a": 0}}]}
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal int m_DoneFrame;
        public bool isDone { get { return Time.frameCount >= m_DoneFrame; } }
        public float progress { get { return isDone ? 1 : 0; } }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundle m_AssetBundle;
        public AssetBundle assetBundle { get { return isDone ? m_AssetBundle : null; } }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        internal Object m_Asset;
        public Object asset { get { return isDone ? m_Asset : null; } }
    }

    public class AssetBundle : Object
    {
        readonly string m_Folder;

        AssetBundle(string folder)
        {
            m_Folder = folder;
            name = Path.GetFileName(folder);
        }

        /// <summary>The bundle folder, or null (with the engine's error) when it is missing.</summary>
        public static AssetBundle LoadFromFile(string path)
        {
            string folder = Path.GetFullPath(path).TrimEnd('/', '\\');
            if (Directory.Exists(folder)) return new AssetBundle(folder);
            Debug.LogError("Unable to open archive file: " + path);
            return null;
        }

        /// <summary>Done at the next frame.</summary>
        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            return new AssetBundleCreateRequest { m_AssetBundle = LoadFromFile(path), m_DoneFrame = Time.frameCount + 1 };
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return (T)AssetLoader.Load(m_Folder, name, typeof(T), false);
        }

        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object
        {
            return new AssetBundleRequest { m_Asset = LoadAsset<T>(name), m_DoneFrame = Time.frameCount + 1 };
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            return (T)AssetLoader.Load(Path.Combine(AppContext.BaseDirectory, "Resources"), path, typeof(T), true);
        }
    }

    /// <summary>Reads assets from a folder and builds placeholders and prefabs (rules at the top of the file).</summary>
    static class AssetLoader
    {
        static readonly Dictionary<string, Object> s_Art = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> s_Built = new Dictionary<string, Object>();
        static readonly Dictionary<string, List<Type>> s_TypesByName = new Dictionary<string, List<Type>>();
        static readonly HashSet<Assembly> s_Scanned = new HashSet<Assembly>();
        static readonly object s_Skip = new object();
        static readonly string[] s_Reserved = { "children", "components", "active", "name", "$type" };

        class Build
        {
            public readonly List<Type> Path = new List<Type>();
            public readonly HashSet<object> Filled = new HashSet<object>(ReferenceEqualityComparer.Instance);
            public readonly HashSet<GameObject> Declared = new HashSet<GameObject>();
        }

        public static Object Load(string folder, string name, Type type, bool resources)
        {
            string shortName = Path.GetFileName(name);
            if (type == typeof(TextAsset))
            {
                string file = FindFile(folder, name, null);
                return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = shortName };
            }
            bool prefab = type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            if (prefab || typeof(ScriptableObject).IsAssignableFrom(type))
            {
                string key = (prefab ? "" : type.FullName) + "|" + Path.Combine(folder, name);
                if (!s_Built.TryGetValue(key, out Object built))
                {
                    string viewFile = FindFile(folder, name, ".json");
                    if (viewFile == null && resources) return null;
                    JObject view = viewFile == null ? null : ReadView(viewFile);
                    built = prefab ? BuildPrefab(shortName, view) : BuildScriptable(type, shortName, view);
                    s_Built[key] = built;
                }
                if (!prefab || type == typeof(GameObject)) return built;
                return GetComponent((GameObject)built, type);
            }
            if (resources && FindFile(folder, name, null) == null) return null;
            return Art(type, shortName);
        }

        /// <summary>The file folder/name.* (or exactly name + extension), matched without regard to case when there
        /// is no exact match, as the engine's asset names are.</summary>
        static string FindFile(string folder, string name, string extension)
        {
            string dir = Path.Combine(folder, Path.GetDirectoryName(name) ?? "");
            string file = Path.GetFileName(name);
            if (!Directory.Exists(dir)) return null;
            string[] files = Directory.GetFiles(dir);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (StringComparison cmp in new[] { StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase })
                foreach (string f in files)
                {
                    if (!string.Equals(Path.GetFileNameWithoutExtension(f), file, cmp)) continue;
                    if (extension == null || string.Equals(Path.GetExtension(f), extension, StringComparison.OrdinalIgnoreCase)) return f;
                }
            return null;
        }

        static JObject ReadView(string file)
        {
            try { return JObject.Parse(File.ReadAllText(file)); }
            catch (JsonException e)
            {
                Debug.LogError("View " + file + ": " + e.Message);
                return null;
            }
        }

        /// <summary>A blank art asset, one per type and name.</summary>
        static Object Art(Type type, string name)
        {
            if (type.IsAbstract) return null;
            string key = type.FullName + "|" + name;
            if (!s_Art.TryGetValue(key, out Object art))
            {
                art = NewAsset(type, name);
                s_Art[key] = art;
            }
            return art;
        }

        static Object NewAsset(Type type, string name)
        {
            Object asset = type == typeof(TextAsset) ? new TextAsset("") : (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        static GameObject BuildPrefab(string name, JObject view)
        {
            Engine.s_LoadingAssets++;
            try
            {
                var go = new GameObject(name, true);
                List<Type> types = ViewComponents(view);
                if (types == null)
                {
                    types = new List<Type>();
                    Type own = FindType(name, typeof(MonoBehaviour));
                    if (own != null) types.Add(own);
                }
                BuildObject(go, types, view, new Build());
                return go;
            }
            finally { Engine.s_LoadingAssets--; }
        }

        static Object BuildScriptable(Type type, string name, JObject view)
        {
            Engine.s_LoadingAssets++;
            try { return FillAsset(type, name, view, null, new Build()); }
            finally { Engine.s_LoadingAssets--; }
        }

        static Object FillAsset(Type type, string name, JObject view, GameObject holder, Build b)
        {
            Object asset = NewAsset(type, name);
            b.Path.Add(type);
            Fill(asset, holder, view, b);
            b.Path.RemoveAt(b.Path.Count - 1);
            Warn(view, new[] { type }, name);
            return asset;
        }

        /// <summary>Adds the components, builds the view's children, then fills the fields of the components.</summary>
        static void BuildObject(GameObject go, List<Type> types, JObject view, Build b)
        {
            var components = new List<Component>();
            foreach (Type t in types)
            {
                Component c = GetComponent(go, t);
                if (c == null && !t.IsAbstract) c = go.AddComponent(t);
                if (c != null && !components.Contains(c)) components.Add(c);
            }
            if (view != null)
            {
                if (view["active"] is JValue active && active.Type == JTokenType.Boolean) go.m_ActiveSelf = (bool)active;
                if (view["children"] is JObject children)
                    foreach (JProperty p in children.Properties())
                    {
                        GameObject child = FindOrMakeChild(go, p.Name);
                        b.Declared.Add(child);
                        var childView = p.Value as JObject;
                        BuildObject(child, ViewComponents(childView) ?? new List<Type>(), childView, b);
                    }
                Fill(go.transform, go, view, b);
            }
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                b.Path.Add(c.GetType());
                Fill(c, go, view, b);
                b.Path.RemoveAt(b.Path.Count - 1);
            }
            Warn(view, go.m_Components.Select(c => c.GetType()), go.name);
        }

        static void Warn(JObject view, IEnumerable<Type> types, string where)
        {
            if (view == null) return;
            var names = new HashSet<string>(types.SelectMany(t => Cloner.SerializedFields(t)).Select(f => f.Name));
            foreach (JProperty p in view.Properties())
                if (!names.Contains(p.Name) && Array.IndexOf(s_Reserved, p.Name) < 0)
                    Debug.LogWarning("View of " + where + ": no serialized field " + p.Name);
        }

        static List<Type> ViewComponents(JObject view)
        {
            if (!(view?["components"] is JArray list)) return null;
            var types = new List<Type>();
            foreach (JToken t in list)
            {
                Type type = FindType((string)t, typeof(Component));
                if (type == null) Debug.LogWarning("View: no component class " + t);
                else types.Add(type);
            }
            return types;
        }

        /// <summary>Sets the fields the view gives; on the first visit fills the others with placeholders.</summary>
        static void Fill(object target, GameObject holder, JObject view, Build b)
        {
            bool first = b.Filled.Add(target);
            foreach (FieldInfo f in Cloner.SerializedFields(target.GetType()))
            {
                JToken token = view?.Property(f.Name, StringComparison.Ordinal)?.Value;
                object value = token != null
                    ? FromView(f.FieldType, f.GetValue(target), f.Name, token, holder, b)
                    : first ? Default(f.FieldType, f.GetValue(target), f.Name, holder, b) : s_Skip;
                if (value != s_Skip) f.SetValue(target, value);
            }
        }

        static bool IsList(Type type) { return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>); }

        static Type ElementType(Type type) { return type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0]; }

        static bool IsSerializableClass(Type type)
        {
            return !type.IsValueType && type != typeof(string) && !type.IsAbstract && type.IsDefined(typeof(SerializableAttribute), false)
                && !typeof(Delegate).IsAssignableFrom(type) && !typeof(IEnumerable).IsAssignableFrom(type);
        }

        /// <summary>What a field that the view leaves out holds; s_Skip leaves it as the initialiser made it.</summary>
        static object Default(Type type, object current, string name, GameObject holder, Build b)
        {
            if (typeof(Object).IsAssignableFrom(type)) return Placeholder(type, name, null, holder, b);
            if ((type.IsArray && type.GetArrayRank() == 1) || IsList(type))
            {
                Type element = ElementType(type);
                if (current != null && !typeof(Object).IsAssignableFrom(element)) return s_Skip;
                return type.IsArray ? Array.CreateInstance(element, 0) : Activator.CreateInstance(type);
            }
            if (IsSerializableClass(type))
            {
                if (b.Path.Contains(type)) return null;
                object instance = current ?? Create(type);
                b.Path.Add(type);
                Fill(instance, holder, null, b);
                b.Path.RemoveAt(b.Path.Count - 1);
                return instance;
            }
            return s_Skip;
        }

        static object Create(Type type)
        {
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                return RuntimeHelpers.GetUninitializedObject(type);
            return Activator.CreateInstance(type, true);
        }

        static object FromView(Type type, object current, string name, JToken token, GameObject holder, Build b)
        {
            if (token.Type == JTokenType.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (typeof(Object).IsAssignableFrom(type)) return Placeholder(type, name, token, holder, b);
            if ((type.IsArray || IsList(type)) && token is JArray array)
            {
                Type element = ElementType(type);
                var items = new List<object>();
                for (int i = 0; i < array.Count; i++)
                {
                    object start = element.IsValueType ? Activator.CreateInstance(element) : null;
                    items.Add(FromView(element, start, name + i, array[i], holder, b));
                }
                if (type.IsArray)
                {
                    Array result = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++) result.SetValue(items[i], i);
                    return result;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (object item in items) list.Add(item);
                return list;
            }
            if (type.IsEnum)
            {
                if (token.Type == JTokenType.String) return Enum.Parse(type, (string)token, true);
                return Enum.ToObject(type, (long)token);
            }
            if (type == typeof(string)) return token.Type == JTokenType.String ? (string)token : token.ToString(Formatting.None);
            if (type.IsPrimitive || type == typeof(decimal))
                return Convert.ChangeType(((JValue)token).Value, type, CultureInfo.InvariantCulture);
            if (token is JObject obj && (type.IsValueType || !type.IsAbstract))
            {
                object instance = current ?? Create(type);
                if (!type.IsValueType) b.Path.Add(type);
                Fill(instance, holder, obj, b);
                if (!type.IsValueType) b.Path.RemoveAt(b.Path.Count - 1);
                Warn(obj, new[] { type }, name);
                return instance;
            }
            return token.ToObject(type);
        }

        /// <summary>A reference: a child object with the component (GameObject, Transform: the child itself), or a
        /// blank asset. token is null (none in the view), a name, or the placeholder's own view.</summary>
        static object Placeholder(Type type, string defaultName, JToken token, GameObject holder, Build b)
        {
            var view = token as JObject;
            string given = token != null && token.Type == JTokenType.String ? (string)token : (string)view?["name"];
            if (view?["$type"] is JValue typeName)
            {
                Type sub = FindType((string)typeName, type);
                if (sub == null) Debug.LogWarning("View: no class " + typeName + " of type " + type.Name);
                else type = sub;
            }
            if (token == null && b.Path.Any(p => type.IsAssignableFrom(p))) return null;
            if (type.IsAbstract) return null;
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject child = given != null ? FindOrMakeChild(holder, given) : DeclaredOrNewChild(holder, defaultName, b);
                var types = new List<Type>();
                if (typeof(Component).IsAssignableFrom(type)) types.Add(type);
                types.AddRange(ViewComponents(view) ?? new List<Type>());
                BuildObject(child, types, view, b);
                return type == typeof(GameObject) ? (object)child : GetComponent(child, type);
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type) || (view != null && view.Properties().Any(p => p.Name != "name" && p.Name != "$type")))
                return FillAsset(type, given ?? defaultName, view, holder, b);
            return Art(type, given ?? defaultName);
        }

        static GameObject MakeChild(GameObject holder, string name)
        {
            var child = new GameObject(name, true);
            if (holder != null) child.transform.SetParent(holder.transform, false);
            return child;
        }

        /// <summary>A child that the view declared under this name, or a new one.</summary>
        static GameObject DeclaredOrNewChild(GameObject holder, string name, Build b)
        {
            Transform found = holder?.transform.Find(name);
            if (found != null && b.Declared.Contains(found.gameObject)) return found.gameObject;
            return MakeChild(holder, name);
        }

        /// <summary>The child at that name or slash path, made where missing.</summary>
        static GameObject FindOrMakeChild(GameObject holder, string path)
        {
            if (holder == null) return MakeChild(null, path);
            Transform current = holder.transform;
            foreach (string part in path.Split('/'))
            {
                Transform next = current.Find(part);
                current = next != null ? next : MakeChild(current.gameObject, part).transform;
            }
            return current.gameObject;
        }

        static Component GetComponent(GameObject go, Type type)
        {
            foreach (Component c in go.m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        /// <summary>A class of that name (or full name) deriving from baseType, the game's own first, searched in the
        /// loaded assemblies that can hold engine types.</summary>
        internal static Type FindType(string name, Type baseType)
        {
            if (string.IsNullOrEmpty(name)) return null;
            Assembly engine = typeof(Object).Assembly;
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (!s_Scanned.Add(asm)) continue;
                if (asm != engine && !asm.GetReferencedAssemblies().Any(r => r.Name == engine.GetName().Name)) continue;
                Type[] types;
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (Type t in types)
                    foreach (string key in new[] { t.Name, t.FullName })
                    {
                        if (key == null) continue;
                        if (!s_TypesByName.TryGetValue(key, out List<Type> list)) s_TypesByName[key] = list = new List<Type>();
                        if (!list.Contains(t)) list.Add(t);
                    }
            }
            if (!s_TypesByName.TryGetValue(name, out List<Type> found)) return null;
            return found.Where(t => baseType.IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition)
                .OrderBy(t => t.Assembly == engine ? 1 : 0).FirstOrDefault();
        }
    }
}
