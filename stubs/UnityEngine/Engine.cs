// Stands in for the Unity engine (UnityEngine): a plain replacement with only the members that the
// game and its host call, doing what the engine does. The engine itself is not here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aliveA = (object)a != null && !a.destroyed, aliveB = (object)b != null && !b.destroyed;
            return aliveA || aliveB ? ReferenceEquals(a, b) : true;
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : false;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Copies the object with its children and components; listeners added at run time are not copied.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent) => original.Copy(parent);

        /// <summary>Takes the object out of its parent at once.</summary>
        public static void Destroy(Object obj) => DestroyImmediate(obj);

        public static void DestroyImmediate(Object obj)
        {
            obj.destroyed = true;
            // A destroyed component is only marked and stays in its object's list, so GetComponent
            // still finds it; Unity removes it from the object.
            if (obj is GameObject g)
            {
                g.transform.SetParent(null);
                foreach (Component c in g.components) c.destroyed = true;
                foreach (Transform t in g.transform.children.ToList()) DestroyImmediate(t.gameObject);
            }
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;

        public GameObject() : this(null) { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            AddComponent(typeof(Transform));
            foreach (Type t in components) AddComponent(t);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>A Transform replaces the object's transform; on an active object Awake runs at once.</summary>
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            Add(c);
            if (activeSelf) Wake(c);
            return c;
        }

        private void Add(Component c)
        {
            c.gameObject = this;
            if (c is Transform t)
            {
                components.Remove(transform);
                transform = t;
            }
            components.Add(c);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>The first activation wakes the components that have not woken yet.</summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            // Only the object's own flag counts: a component under an inactive parent wakes all
            // the same, where Unity waits until the object is active in the hierarchy. OnEnable is
            // not called here, unlike in Unity.
            if (value) foreach (Component c in components.ToList()) Wake(c);
        }

        private static void Wake(Component c)
        {
            if (!(c is MonoBehaviour m) || m.awoken) return;
            m.awoken = true;
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo awake = t.GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (awake != null)
                {
                    awake.Invoke(c, null);
                    return;
                }
            }
        }

        internal GameObject Copy(Transform parent)
        {
            // The copy keeps the original's name; Unity adds "(Clone)" to it.
            GameObject g = new GameObject(name);
            g.activeSelf = activeSelf;
            foreach (Component c in components)
            {
                // The clone is shallow. Lists and arrays are shared with the original, and
                // references to the original's own children are not redirected to the copy; Unity
                // copies serialized fields and remaps such references.
                Component k = c.Clone();
                foreach (FieldInfo f in Fields(k.GetType()).Where(f => typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType)))
                {
                    f.SetValue(k, Activator.CreateInstance(f.FieldType));
                }
                if (k is Transform t)
                {
                    t.children = new List<Transform>();
                    t.parent = null;
                    t.SetParent(parent);
                }
                // Add does not wake the copy, and the awoken flag is cloned with it, so Awake does
                // not run again; Unity runs Awake on an active new instance.
                g.Add(k);
            }
            foreach (Transform child in transform.children.ToList()) child.gameObject.Copy(g.transform);
            return g;
        }

        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) yield return f;
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;

        /// <summary>Runs the routine to its end at once; its yields do not wait.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext()) { }
        }
    }

    public class Transform : Component
    {
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
        public Rect rect => new Rect { width = sizeDelta.x, height = sizeDelta.y };
    }

    public struct Rect
    {
        public float width;
        public float height;
    }

    public struct Vector2
    {
        public float x;
        public float y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    }

    public class WaitForSeconds
    {
        /// <summary>
        /// The seconds are ignored here; in Unity a coroutine that yields this waits that long.
        /// </summary>
        public WaitForSeconds(float seconds) { }
    }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public string text;
        public TextAsset(string text) { this.text = text; }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        /// <summary>max is exclusive; with min above max it answers from [max, min).</summary>
        public static int Range(int min, int max) => random.Next(Math.Min(min, max), Math.Max(min, max));

        /// <summary>Both ends inclusive.</summary>
        public static float Range(float min, float max) => min + (float)(random.Next() / (double)(int.MaxValue - 1)) * (max - min);
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static float Round(float f) => (float)Math.Round(f);
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static float Min(float a, float b) => a < b ? a : b;
    }

    public static class Resources
    {
        private static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>The host's part: puts a prefab where the engine would find it under Resources.</summary>
        public static void Register(string path, Object asset) => assets[path] = asset;

        /// <summary>Text assets are read from the Resources folder beside the program; art that is not there gives null.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (assets.TryGetValue(path, out Object asset)) return asset;
            // Only a file ending in .xml is looked for; Unity also loads text assets with other
            // extensions, such as .txt or .json.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
            return systemTypeInstance == typeof(TextAsset) && File.Exists(file) ? new TextAsset(File.ReadAllText(file)) : null;
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values = new Dictionary<string, string>();
        public static string GetString(string key) => values.TryGetValue(key, out string v) ? v : "";
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
    }

    /// <summary>
    /// Public fields and [SerializeField] private ones, nested classes, lists and one-dimensional arrays;
    /// a class with no parameterless constructor is made without running one.
    /// </summary>
    public static class JsonUtility
    {
        public static string ToJson(object obj) => Write(obj).ToJsonString();

        public static T FromJson<T>(string json) => (T)Read(JsonNode.Parse(json), typeof(T));

        private static IEnumerable<FieldInfo> Serialized(Type type)
        {
            return GameObject.Fields(type).Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField)));
        }

        private static bool Plain(Type t) => t == typeof(string) || t.IsPrimitive || t.IsEnum;

        private static JsonNode Write(object value)
        {
            if (value == null || Plain(value.GetType())) return JsonSerializer.SerializeToNode(value);
            if (value is IList list)
            {
                JsonArray array = new JsonArray();
                foreach (object e in list) array.Add(Write(e));
                return array;
            }
            JsonObject o = new JsonObject();
            // The fields of any class are written, whether or not it is marked
            // [System.Serializable], and a null object is written as null. Unity writes only
            // serializable classes and writes a nested one as an object of defaults.
            foreach (FieldInfo f in Serialized(value.GetType())) o[f.Name] = Write(f.GetValue(value));
            return o;
        }

        private static object Read(JsonNode node, Type type)
        {
            if (node == null) return null;
            if (Plain(type)) return node.Deserialize(type);
            if (type.IsArray)
            {
                JsonArray a = node.AsArray();
                Array array = Array.CreateInstance(type.GetElementType(), a.Count);
                for (int i = 0; i < a.Count; i++) array.SetValue(Read(a[i], type.GetElementType()), i);
                return array;
            }
            if (typeof(IList).IsAssignableFrom(type))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JsonNode e in node.AsArray()) list.Add(Read(e, type.GetGenericArguments()[0]));
                return list;
            }
            object o = type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : RuntimeHelpers.GetUninitializedObject(type);
            JsonObject fields = node.AsObject();
            foreach (FieldInfo f in Serialized(type))
            {
                if (fields.TryGetPropertyValue(f.Name, out JsonNode v)) f.SetValue(o, Read(v, f.FieldType));
            }
            return o;
        }
    }
}
