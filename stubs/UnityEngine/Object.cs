// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and the
// MonoBehaviour lifecycle, run by Engine (Engine.cs) in place of the real player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool destroyed;

        public virtual string name { get => _name; set => _name = value ?? ""; }

        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        // Destruction waits for the end of the frame, as in the player.
        public static void Destroy(Object obj) { if (obj) Engine.destroyQueue.Add(obj); }
        /// <summary>
        /// Marks the root of whatever tree the target is in, while Unity keeps only root objects
        /// across loads and does nothing else for a child.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object[] FindObjectsOfType(Type type) =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components)
                .Where(c => type.IsInstanceOfType(c) && !(c is Behaviour b && !b.enabled)).ToArray();

        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static Object Instantiate(Object original)
        {
            var go = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            var copy = go.CloneTree(null, map);
            copy.name = go.name + "(Clone)";
            copy.Remap(map);
            copy.Enter();
            return original is GameObject ? copy : (Object)map[original];
        }
        /// <summary>
        /// Gives only the name, while Unity's Object.ToString adds the type in parentheses.
        /// </summary>
        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true, keepOnLoad, inScene;
        public Transform transform { get; }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (var t in components) AddComponent(t);
        }
        // An asset (prefab) lives outside the scene: it has no lifecycle until it is cloned.
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            transform = new Transform { gameObjectRef = this };
            components.Add(transform);
            inScene = !asset;
            if (inScene) Engine.objects.Add(this);
        }
        public static GameObject CreateAsset(string name) => new GameObject(name, true);

        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => inScene && !destroyed && activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool isAsset => !inScene;

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            if (!was && activeInHierarchy) Engine.Activate(this);
            if (was && !activeInHierarchy) Engine.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!GetComponent(r.m_Type0)) AddComponent(r.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObjectRef = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) =>
            Tree().Where(g => includeInactive || g.activeInHierarchy || g.isAsset && g.activeSelf).SelectMany(g => g.components)
                .Where(c => !c.destroyed).OfType<T>().ToArray();
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent) { var c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
            return default;
        }

        public void SendMessage(string methodName, object value = null) => Engine.Send(this, methodName, value == null ? null : new[] { value });

        /// <summary>
        /// Matches the whole name exactly, while Unity's GameObject.Find treats a name containing
        /// '/' as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (var child in transform.children.ToList())
                foreach (var g in child.gameObject.Tree()) yield return g;
        }

        internal GameObject CloneTree(Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(name, false) { activeSelfFlag = activeSelfFlag };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.CopyFrom(transform);
            if (parent != null) copy.transform.SetParent(parent, false);
            foreach (var c in components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var cc = (Component)c.Copy();
                cc.gameObjectRef = copy;
                cc.awoken = cc.started = cc.enabledOnce = cc.farewell = false;
                cc.routines = new List<Coroutine>();
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in transform.children) child.gameObject.CloneTree(copy.transform, map);
            return copy;
        }

        internal void Remap(Dictionary<object, object> map)
        {
            foreach (var g in Tree())
                foreach (var c in g.components.Where(c => !(c is Transform)))
                    for (var t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                        foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                            f.SetValue(c, RemapValue(f.GetValue(c), map));
        }

        static object RemapValue(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string) return v;
            if (map.TryGetValue(v, out var m)) return m;
            if (v is Array a && !a.GetType().GetElementType().IsPrimitive)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(RemapValue(copy.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in list) copy.Add(RemapValue(e, map));
                return copy;
            }
            return v;
        }

        // Lifecycle of a freshly cloned tree.
        internal void Enter()
        {
            foreach (var g in Tree())
                foreach (var c in g.components.ToList()) Engine.Added(c);
        }
    }

    public class Component : Object
    {
        internal GameObject gameObjectRef;
        internal bool awoken, started, enabledOnce, farewell;
        internal List<Coroutine> routines = new List<Coroutine>();

        public GameObject gameObject => gameObjectRef;
        public Transform transform => gameObjectRef?.transform;
        public override string name { get => gameObjectRef?.name; set { if (gameObjectRef) gameObjectRef.name = value; } }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

        internal object Copy() => MemberwiseClone();
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        /// <summary>
        /// Only the parents' positions and scales are applied, and rotation is ignored; Unity's
        /// world position also turns by each parent's rotation.
        /// </summary>
        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition);
            set => localPosition = _parent == null ? value : Vector3.Scale(value - _parent.position, _parent.lossyScale.Inverse());
        }
        public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);

        public Transform parent { get => _parent; set => SetParent(value, true); }
        public Transform root => _parent == null ? this : _parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p, bool worldPositionStays)
        {
            var world = position;
            bool was = gameObject.activeInHierarchy;
            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
            if (worldPositionStays) position = world;
            if (!was && gameObject.activeInHierarchy) Engine.Activate(gameObject);
            if (was && !gameObject.activeInHierarchy) Engine.Deactivate(gameObject);
        }
        public Transform Find(string n)
        {
            var t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        internal void CopyFrom(Transform t)
        {
            localPosition = t.localPosition; localScale = t.localScale; localRotation = t.localRotation;
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (awoken && gameObject.activeInHierarchy) Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled => _enabled && gameObject && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            routines.Add(co);
            co.Step();
            return co;
        }
        public void StopCoroutine(IEnumerator routine) { foreach (var co in routines.Where(c => c.routine == routine)) co.done = true; }
        public void StopAllCoroutines() { foreach (var co in routines) co.done = true; }

        /// <summary>
        /// Runs as a coroutine, so StopCoroutine and StopAllCoroutines cancel it here, while in
        /// Unity an Invoke is cancelled only by CancelInvoke.
        /// </summary>
        public void Invoke(string methodName, float time) => StartCoroutine(Later(methodName, time));
        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Send(this, methodName);
        }
    }
}
