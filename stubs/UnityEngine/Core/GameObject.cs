// Stand-in for Unity's UnityEngine.GameObject: components, activation with OnEnable/OnDisable cascading, tags, layers,
// GetComponent(s)(InChildren/InParent), Find/FindWithTag. A placeholder (isPlaceholder) adds a component it is asked for;
// a body (Rigidbody2D) it grows comes with a small circle collider at its origin, the shape its prefab gave it.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform transformRef;
        internal bool activeSelfValue = true;
        internal bool dontDestroy;
        internal bool dying;
        /// <summary>Stands for an object Unity would have had from the scene/prefab: it grows what the code asks of it.</summary>
        internal bool isPlaceholder;
        string tagValue = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (var t in components) AddComponent(t);
        }

        internal GameObject(string name, bool rect)
        {
            this.name = name;
            transformRef = rect ? new RectTransform() : new Transform();
            transformRef.go = this;
            components.Add(transformRef);
            Engine.objects.Add(this);
            Engine.components.Add(transformRef);
            Engine.roots.Add(this);
        }

        public Transform transform => transformRef;
        public GameObject gameObject => this;
        public string tag { get => tagValue; set => tagValue = value ?? "Untagged"; }
        /// <summary>
        /// Any int is kept as the layer here, while Unity accepts only layers 0 to 31 and logs an
        /// error for others.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transformRef; t != null; t = t.parentRef)
                    if (!t.go.activeSelfValue) return false;
                return true;
            }
        }
        public bool isStatic { get; set; }
        /// <summary>
        /// Every object not marked DontDestroyOnLoad reports the active scene here, even after an
        /// additive load; Unity gives the scene the object belongs to.
        /// </summary>
        public Scene scene => dontDestroy ? Scene.DontDestroyScene : SceneManager.GetActiveScene();

        public void SetActive(bool value)
        {
            if (activeSelfValue == value || destroyed) return;
            bool before = activeInHierarchy;
            activeSelfValue = value;
            if (before != activeInHierarchy) Lifecycle.RefreshTree(this);
        }

        public bool CompareTag(string tag) => tagValue == tag;

        // ---- components ----
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (destroyed || type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract) return null;
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(transformRef is RectTransform)) ToRectTransform();
                return transformRef;
            }
            foreach (var attr in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                var req = (RequireComponent)attr;
                foreach (var rt in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (rt != null && FindComponent(rt) == null) AddComponent(rt);
            }
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (Engine.building != null)
            {
                // a scene being built: fields are filled and Awake runs once all its objects exist, as in Unity
                c.pendingSetup = true;
                Engine.building.Add(c);
                return c;
            }
            Placeholders.Fill(c);
            Lifecycle.Refresh(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            Engine.components.Add(c);
        }

        internal void ToRectTransform()
        {
            var old = transformRef;
            var rt = new RectTransform { go = this, parentRef = old.parentRef };
            rt.CopyLocalFrom(old);
            if (old.parentRef != null) old.parentRef.children[old.parentRef.children.IndexOf(old)] = rt;
            foreach (var child in old.children) { child.parentRef = rt; rt.children.Add(child); }
            old.children.Clear();
            components[components.IndexOf(old)] = rt;
            Engine.components[Engine.components.IndexOf(old)] = rt;
            transformRef = rt;
            old.destroyed = true;
        }

        internal Component FindComponent(Type type)
        {
            foreach (var c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        static bool CanGrow(Type t) => typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface
            && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour);

        /// <summary>What a placeholder adds when asked: the component, and with a body the shape it moves with (a model
        /// meets triggers and overlap queries where it stands).</summary>
        Component Grow(Type type)
        {
            var c = AddComponent(type);
            if (c is Rigidbody2D && FindComponent(typeof(Collider2D)) == null) ((CircleCollider2D)AddComponent(typeof(CircleCollider2D))).radius = 0.2f;
            return c;
        }

        public Component GetComponent(Type type)
        {
            var c = FindComponent(type);
            // On a placeholder, a missing concrete component is added and returned, whereas
            // Unity's GetComponent only looks and gives null.
            if (c == null && isPlaceholder && !destroyed && CanGrow(type)) c = Grow(type);
            return c;
        }
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(string type)
        {
            foreach (var c in components)
                if (!c.destroyed && (c.GetType().Name == type || c.GetType().FullName == type)) return c;
            return null;
        }
        public bool TryGetComponent<T>(out T component)
        {
            component = (T)(object)FindComponent(typeof(T));
            return component != null;
        }

        public Component[] GetComponents(Type type)
        {
            var list = new List<Component>();
            foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) list.Add(c);
            if (list.Count == 0 && isPlaceholder && !destroyed && CanGrow(type)) list.Add(Grow(type));
            return list.ToArray();
        }
        public T[] GetComponents<T>() => Cast<T>(GetComponents(typeof(T)));

        public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            var all = new List<Component>();
            Collect(transformRef, type, includeInactive, all, true);
            if (all.Count == 0 && isPlaceholder && CanGrow(type)) return Grow(type);
            return all.Count > 0 ? all[0] : null;
        }
        public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T), false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var all = new List<Component>();
            Collect(transformRef, type, includeInactive, all, false);
            return all.ToArray();
        }
        public T[] GetComponentsInChildren<T>() => Cast<T>(GetComponentsInChildren(typeof(T), false));
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Cast<T>(GetComponentsInChildren(typeof(T), includeInactive));

        public Component GetComponentInParent(Type type) => GetComponentInParent(type, false);
        public Component GetComponentInParent(Type type, bool includeInactive)
        {
            for (Transform t = transformRef; t != null; t = t.parentRef)
            {
                if (!includeInactive && !t.go.activeInHierarchy) continue;
                var c = t.go.FindComponent(type);
                if (c != null) return c;
            }
            // When no object up the chain has one, a placeholder grows the component on itself,
            // where Unity returns null.
            if (isPlaceholder && CanGrow(type)) return Grow(type);
            return null;
        }
        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T), false);
        public T GetComponentInParent<T>(bool includeInactive) => (T)(object)GetComponentInParent(typeof(T), includeInactive);

        public T[] GetComponentsInParent<T>() => GetComponentsInParent<T>(false);
        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            var list = new List<Component>();
            for (Transform t = transformRef; t != null; t = t.parentRef)
                if (includeInactive || t.go.activeInHierarchy) list.AddRange(t.go.GetComponents(typeof(T)));
            return Cast<T>(list.ToArray());
        }

        static void Collect(Transform t, Type type, bool includeInactive, List<Component> into, bool firstOnly)
        {
            if (!includeInactive && !t.go.activeInHierarchy) return;
            foreach (var c in t.go.components)
                if (type.IsInstanceOfType(c) && !c.destroyed) { into.Add(c); if (firstOnly) return; }
            foreach (var child in t.children.ToArray())
            {
                Collect(child, type, includeInactive, into, firstOnly);
                if (firstOnly && into.Count > 0) return;
            }
        }

        static T[] Cast<T>(Component[] items)
        {
            var result = new T[items.Length];
            for (int i = 0; i < items.Length; i++) result[i] = (T)(object)items[i];
            return result;
        }

        // ---- messages ----
        public void SendMessage(string methodName) => SendMessage(methodName, null);
        public void SendMessage(string methodName, object value)
        {
            foreach (var c in components.ToArray())
                if (!c.destroyed) Lifecycle.Send(c, methodName, value);
        }

        // ---- finding objects ----
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool fromRoot = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (var g in Engine.objects)
            {
                if (g.destroyed || g.name != parts[parts.Length - 1] || !g.activeInHierarchy) continue;
                Transform t = g.transformRef;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.parentRef;
                    ok = t != null && t.go.name == parts[i];
                }
                if (ok && (!fromRoot || t.parentRef == null)) return g;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject FindGameObjectWithTag(string tag)
        {
            var all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }
        /// <summary>
        /// A tag that no object carries, even one never defined, gives an empty array in this stub,
        /// unlike Unity, which throws for a tag not defined in the Tag Manager.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (var g in Engine.objects)
                if (!g.destroyed && g.tagValue == tag && g.activeInHierarchy) list.Add(g);
            return list.ToArray();
        }
    }
}
