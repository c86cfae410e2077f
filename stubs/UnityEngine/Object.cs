/*
 * Stands in for the Unity engine, which is not rebuilt: objects, game objects and components,
 * with only the members that src/ calls and the engine's part needs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenu : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    public class Object
    {
        internal bool destroyed;

        public string name { get; set; } = "";

        public static implicit operator bool(Object o)
        {
            return o is not null && !o.destroyed;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is GameObject go)
            {
                return (T)(Object)go.Copy(null, new Dictionary<Object, Object>());
            }
            var copy = (T)original.Clone();
            copy.name = original.name + "(Clone)";
            return copy;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = Instantiate(original);
            if (copy is GameObject go)
            {
                go.transform.position = position;
                go.transform.rotation = rotation;
            }
            return copy;
        }

        public static void Destroy(Object o)
        {
            if (o is GameObject go)
            {
                foreach (var g in go.Tree().ToList())
                {
                    g.destroyed = true;
                    Engine.objects.Remove(g);
                    g.components.ForEach(c => c.destroyed = true);
                }
                go.transform.parent?.children.Remove(go.transform);
            }
            o.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.kept = true;
        }

        internal Object Clone()
        {
            return (Object)MemberwiseClone();
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// As the editor saves an asset, no string field is left null.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            var so = new T();
            foreach (var f in typeof(T).GetFields().Where(f => f.FieldType == typeof(string)))
            {
                f.SetValue(so, "");
            }
            return so;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        internal bool kept;

        public GameObject(string name = "") : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            this.inScene = inScene;
            if (inScene)
            {
                Engine.objects.Add(this);
            }
        }

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (inScene && !Engine.loading && activeInHierarchy)
            {
                Engine.Wake(c as MonoBehaviour);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            activeSelf = value;
            if (value && inScene && !Engine.loading && activeInHierarchy)
            {
                Engine.WakeAll(Tree().ToList());
            }
        }

        public static GameObject FindWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }

        /// <summary>
        /// Calls the method on every behaviour of this object, the most derived declaration; an
        /// inactive object gets no message.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Call(b, methodName, value);
            }
        }

        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Tree()));
        }

        /// <summary>
        /// Copies this object and its children; references to the original's own parts point at
        /// the copy's.
        /// </summary>
        internal GameObject Copy(Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, layer = layer, activeSelf = activeSelf };
            map[this] = go;
            map[transform] = go.transform;
            go.transform.localPosition = transform.localPosition;
            go.transform.localScale = transform.localScale;
            go.transform.rotation = transform.rotation;
            go.transform.Attach(parent);
            foreach (var c in components.Where(c => c is not Transform))
            {
                var copy = (Component)c.Clone();
                copy.gameObject = go;
                copy.Copied();
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in transform.children)
            {
                child.gameObject.Copy(go.transform, map);
            }
            if (parent == null)
            {
                foreach (var c in map.Values.OfType<Component>())
                {
                    for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    {
                        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            if (f.GetValue(c) is Object o && map.TryGetValue(o, out var mapped))
                            {
                                f.SetValue(c, mapped);
                            }
                        }
                    }
                }
                if (!Engine.loading && go.activeInHierarchy)
                {
                    Engine.WakeAll(go.Tree().ToList());
                }
            }
            return go;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual void Copied()
        {
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        internal override void Copied()
        {
            awoken = false;
            started = false;
        }
    }
}
