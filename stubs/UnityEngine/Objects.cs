// Stand-in for the Unity engine's object tree: Object, GameObject, Component, Transform, MonoBehaviour.
// Plain behaviour only (no rendering): the rules are those of shared/DESIGN.md, "Engine rules".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object x && this == x;
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object
        {
            var src = original is GameObject g ? g : ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = Copy(src, map);
            foreach (var mb in map.Values.OfType<MonoBehaviour>())
            {
                for (var t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(mb) is Object o && map.TryGetValue(o, out var to)) f.SetValue(mb, to);
            }
            copy.name = src.name + "(Clone)";
            Engine.Activate(copy);
            return (T)map[original];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copy = Instantiate(original);
            (copy is GameObject g ? g : ((Component)(Object)copy).gameObject).transform.position = position;
            return copy;
        }

        static GameObject Copy(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name);
            go.active = src.active;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localScale = src.transform.localScale;
            foreach (var c in src.components.Skip(1))
            {
                var cc = c.Copy();
                cc.gameObject = go;
                go.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in src.transform.children.ToList())
                Copy(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj is null) return;
            // A zero delay destroys the object at once here; Unity destroys it at the end of the
            // current frame.
            if (t > 0) { Engine.delayed.Add((obj, Time.time + t)); return; }
            // Only GameObjects are accepted here; Unity's Destroy also takes a single component
            // and removes just that component.
            var go = (GameObject)obj;
            if (go.transform.parentT is not null) go.transform.parentT.children.Remove(go.transform);
            else go.scene?.roots.Remove(go);
            Kill(go);
        }

        static void Kill(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            foreach (var ch in go.transform.children) Kill(ch.gameObject);
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        internal Scene scene;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            var rt = new RectTransform();
            rt.gameObject = this;
            components.Add(rt);
            scene = SceneManager.building ?? SceneManager.GetActiveScene();
            scene?.roots.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        internal Scene Scene()
        {
            var t = transform;
            while (t.parent is not null) t = t.parent;
            return t.gameObject.scene;
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Engine.Activate(this);
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            var type = typeof(T);
            // A missing component that is not a MonoBehaviour and not abstract is added and
            // returned here, where Unity's GetComponent returns null.
            if (typeof(Component).IsAssignableFrom(type) && !typeof(MonoBehaviour).IsAssignableFrom(type) && !type.IsAbstract)
                return (T)(object)AddComponent(type);
            return default;
        }

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public bool TryGetComponent<T>(out T component)
        {
            component = components.OfType<T>().FirstOrDefault();
            return component is not null;
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t is not null; t = t.parent)
                foreach (var c in t.gameObject.components) if (c is T x) return x;
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            var s = Scene();
            if (s is not null && s.awake && activeInHierarchy)
            {
                if (c is MonoBehaviour mb) Engine.Wake(mb);
                c.Enabled();
            }
            return c;
        }

        // スクリプトのメソッドを名前で呼ぶ（private も）
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var mb in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(mb, methodName, value);
        }

        public static GameObject Find(string path)
        {
            var parts = path.TrimStart('/').Split('/', 2);
            foreach (var s in SceneManager.loaded.ToList())
                foreach (var root in s.roots.ToList())
                {
                    // A name without a slash matches only active root objects here; Unity's
                    // GameObject.Find searches every active object in the hierarchy.
                    if (root.name != parts[0] || !root.active) continue;
                    var go = parts.Length == 1 ? root : root.transform.Find(parts[1])?.gameObject;
                    if (go is not null && go.activeInHierarchy) return go;
                }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public new string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

        internal virtual Component Copy() => (Component)MemberwiseClone();
        internal virtual void Enabled() { }
        internal virtual void Tick(float dt) { }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override Component Copy()
        {
            var c = (MonoBehaviour)base.Copy();
            c.awoken = c.started = false;
            return c;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Vector3 position
        {
            // Only the parents' positions are added here; Unity also applies each parent's
            // rotation and scale.
            get => parentT is null ? localPosition : parentT.position + localPosition;
            set => localPosition = parentT is null ? value : value - parentT.position;
        }
        public Transform parent { get => parentT; set => SetParent(value, true); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            var pos = position;
            if (parentT is not null) parentT.children.Remove(this);
            else gameObject.scene?.roots.Remove(gameObject);
            parentT = p;
            gameObject.scene = null;
            if (p is not null) p.children.Add(this);
            else if (!gameObject.destroyed) { gameObject.scene = SceneManager.GetActiveScene(); gameObject.scene?.roots.Add(gameObject); }
            if (worldPositionStays) position = pos;
        }

        // 無い子はその場で作る（スタンドインのシーンは探されるものを全部持つ）
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                var next = t.children.FirstOrDefault(c => c.gameObject.name == part);
                // A missing child is created on the spot here, where Unity's Transform.Find
                // returns null.
                if (next is null)
                {
                    var go = new GameObject(part);
                    go.transform.SetParent(t, false);
                    next = go.transform;
                }
                t = next;
            }
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }
}
