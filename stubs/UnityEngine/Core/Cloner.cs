// Part of the stand-in for Unity's engine: Instantiate. Clones the GameObject hierarchy with its components; a project
// component's serialized fields are copied (others keep their initial values), a stand-in component's fields are all
// copied; references to objects inside the cloned hierarchy point to their clones, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (parent is null || parent.destroyed) parent = null;
            GameObject rootSrc = original as GameObject ?? (original as Component)?.gameObject;
            if (rootSrc == null)
            {
                var copy = original.CopyShallow();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component from, Component to)>();
            GameObject root = CloneTree(rootSrc, map, pairs);
            root.name = rootSrc.name + "(Clone)";
            foreach (var (from, to) in pairs) CopyFields(from, to, from.GetType(), map);

            Transform rt = root.transformRef;
            if (position.HasValue)
            {
                if (parent != null) rt.SetParent(parent, false);
                rt.position = position.Value;
                rt.rotation = rotation.Value;
            }
            else if (parent != null)
            {
                if (worldPositionStays) { rt.position = rootSrc.transformRef.position; rt.rotation = rootSrc.transformRef.rotation; }
                rt.SetParent(parent, worldPositionStays);
            }
            else if (rootSrc.transformRef.parentRef != null)
            {
                rt.position = rootSrc.transformRef.position;
                rt.rotation = rootSrc.transformRef.rotation;
            }
            // Awake/OnEnable only now that the whole clone is built and placed
            Lifecycle.RefreshTree(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var dst = new GameObject(src.name, src.transformRef is RectTransform)
            {
                activeSelfValue = src.activeSelfValue, tag = src.tag, layer = src.layer, isPlaceholder = src.isPlaceholder,
            };
            dst.transformRef.CopyLocalFrom(src.transformRef);
            map[src] = dst;
            map[src.transformRef] = dst.transformRef;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)nc).enabledValue = b.enabledValue;
                dst.Attach(nc);
                map[c] = nc;
                pairs.Add((c, nc));
            }
            foreach (var child in src.transformRef.children)
            {
                var cc = CloneTree(child.go, map, pairs);
                Engine.roots.Remove(cc);
                cc.transformRef.parentRef = dst.transformRef;
                dst.transformRef.children.Add(cc.transformRef);
            }
            return dst;
        }

        static bool IsCore(Type t) => t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
            || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(object);

        /// <summary>Copies the fields declared from 'type' up to the engine's own base classes.</summary>
        static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && !IsCore(t); t = t.BaseType)
            {
                bool stub = Lifecycle.IsStub(t);
                foreach (var f in t.GetFields(Serialization.Declared))
                {
                    if (f.IsStatic || f.IsLiteral) continue;
                    if (!stub && !Serialization.IsSerialized(f)) continue;
                    f.SetValue(to, Copy(f.GetValue(from), map, 0));
                }
            }
        }

        static bool IsFramework(Type t)
        {
            string n = t.Assembly.GetName().Name;
            return n.StartsWith("System") || n.StartsWith("Microsoft") || n == "mscorlib" || n == "netstandard" || n.StartsWith("Newtonsoft");
        }

        static object Copy(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || v is string || v is Delegate) return v;
            if (v is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum) return v;
            if (depth > 10) return v;
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (Serialization.IsList(t))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var item in (IList)v) nl.Add(Copy(item, map, depth + 1));
                return nl;
            }
            if (IsFramework(t)) return v;
            // The clone gets a new empty event here, so every listener is dropped; Unity's
            // Instantiate keeps the persistent listeners set in the Inspector.
            if (Serialization.IsUnityEvent(t)) return Activator.CreateInstance(t, true);   // listeners added at run time are not copied
            if (t.IsValueType)
            {
                if (Lifecycle.IsStub(t)) return v;
                object boxed = Activator.CreateInstance(t);
                CopyFields(v, boxed, t, map);
                return boxed;
            }
            if ((t.Attributes & TypeAttributes.Serializable) == 0 || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
                return v;
            object copy = Activator.CreateInstance(t, true);
            CopyFields(v, copy, t, map);
            return copy;
        }
    }
}
