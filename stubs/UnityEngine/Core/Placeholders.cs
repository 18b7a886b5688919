// Part of the stand-in for Unity's engine: what the scene would have put in a component's Inspector fields.
// When a project component is added, each serialized field still null gets: a project component type -> for a
// placeholder's pointer-event part (a hover tooltip), one on its own object; the one on an object it is part of;
// else the live instance of that type on an object a scene built (not on a placeholder;
// none when the scene built several and the field's object is the scene's own); else nothing for a type a scene holds
// (Engine.RegisterScene's list); else, for a placeholder's field, any live one; else a placeholder GameObject
// holding one. Camera -> the scene's main camera, if it has one; CanvasGroup -> the one on the component's own object.
// GameObject/Transform/another component -> a blank placeholder named after the field (a child of the
// component's GameObject); Sprite/AudioClip/Material/... -> a new blank one; string -> ""; array/list -> empty;
// a [Serializable] class -> a new instance; a LayerMask of none -> every layer. A field the scene left empty
// (Engine.LeaveEmpty) gets nothing.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Placeholders
    {
        // the fields a scene left empty (Engine.LeaveEmpty), each kept out of its component's filling
        internal static readonly HashSet<(Component, string)> leftEmpty = new HashSet<(Component, string)>();

        internal static GameObject NewGameObject(string name, Transform parent)
        {
            var g = new GameObject(name, true) { isPlaceholder = true };
            if (parent != null) g.transformRef.SetParent(parent, false);
            return g;
        }

        static bool IsPlaceholder(GameObject g)
        {
            for (Transform t = g.transformRef; t != null; t = t.parentRef)
                if (t.go.isPlaceholder) return true;
            return false;
        }

        internal static void Fill(Component c)
        {
            if (Lifecycle.IsStub(c.GetType())) return;
            for (Type t = c.GetType(); t != null && !Lifecycle.IsStub(t); t = t.BaseType)
                foreach (var f in t.GetFields(Serialization.Declared))
                {
                    if (!Serialization.IsSerialized(f) || leftEmpty.Remove((c, f.Name))) continue;
                    // a layer mask the scene left unset stands for every layer (a mask of none would match nothing)
                    if (f.FieldType == typeof(LayerMask) && ((LayerMask)f.GetValue(c)).value == 0) { f.SetValue(c, (LayerMask)~0); continue; }
                    if (f.GetValue(c) != null) continue;
                    object v;
                    try { v = Make(f.FieldType, f.Name, c, 0); }
                    catch (Exception e) { Lifecycle.LogException(e); v = null; }
                    if (v != null) f.SetValue(c, v);
                }
        }

        static object Make(Type ft, string name, Component owner, int depth)
        {
            if (ft == typeof(string)) return "";
            if (ft.IsArray) return Array.CreateInstance(ft.GetElementType(), 0);
            if (Serialization.IsList(ft)) return Activator.CreateInstance(ft);
            if (typeof(Object).IsAssignableFrom(ft)) return depth == 0 ? MakeObject(ft, name, owner) : null;
            if (ft.IsValueType || depth >= 7 || ft.GetConstructor(Type.EmptyTypes) == null) return null;
            object o = Activator.CreateInstance(ft);
            if (Lifecycle.IsStub(ft)) return o;
            for (Type t = ft; t != null && t != typeof(object) && !Lifecycle.IsStub(t); t = t.BaseType)
                foreach (var f in t.GetFields(Serialization.Declared))
                    if (Serialization.IsSerialized(f) && f.GetValue(o) == null)
                    {
                        var v = Make(f.FieldType, f.Name, owner, depth + 1);
                        if (v != null) f.SetValue(o, v);
                    }
            return o;
        }

        static Object MakeObject(Type ft, string name, Component owner)
        {
            if (ft.IsAbstract || ft == typeof(Object) || ft == typeof(Component) || ft == typeof(Behaviour) || ft == typeof(MonoBehaviour))
                return null;
            // the scene's one camera, which the code also asks for as Camera.main; the group that fades the component's own object
            if (ft == typeof(Camera) && Camera.main != null) return Camera.main;
            if (ft == typeof(CanvasGroup)) return owner.go.FindComponent(ft) ?? owner.go.AddComponent(ft);
            if (ft == typeof(GameObject)) return NewGameObject(name, owner.transform);
            if (typeof(Transform).IsAssignableFrom(ft)) return NewGameObject(name, owner.transform).transformRef;
            if (typeof(Component).IsAssignableFrom(ft))
            {
                if (!Lifecycle.IsStub(ft))
                {
                    // the object a scene built of that type (a manager it holds), not another field's placeholder
                    var live = Engine.FindAll(ft, true);
                    // a part's pointer-event component (its hover tooltip) acts on the part's own object, as the prefab held it
                    if (IsPlaceholder(owner.go) && ft.GetMethod("OnMouseEnter", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null)
                        return owner.go.FindComponent(ft) ?? owner.go.AddComponent(ft);
                    // a part points at the object it is part of (a character's own cast bar at that character)
                    for (Transform t = owner.go.transformRef.parentRef; t != null; t = t.parentRef)
                    {
                        var whole = t.go.FindComponent(ft);
                        if (whole != null) return whole;
                    }
                    // of several the scene built, which one its own object held can't be told: none (a selection)
                    var built = live.FindAll(o => !IsPlaceholder(((Component)o).go));
                    if (built.Count > 1 && !IsPlaceholder(owner.go)) return null;
                    if (built.Count > 0) return built[0];
                    // a scene's own manager is never made up: the field stays empty until the scene holding one sets it
                    if (Engine.IsSceneHeld(ft)) return null;
                    // a part's own parts share what is there, so the parts of parts come to an end
                    if (IsPlaceholder(owner.go) && live.Count > 0) return live[0];
                }
                return NewGameObject(name, owner.transform).AddComponent(ft);
            }
            if (ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                var o = (Object)Activator.CreateInstance(ft, true);
                o.name = name;
                return o;
            }
            foreach (var ctor in ft.GetConstructors())
            {
                var ps = ctor.GetParameters();
                var args = new object[ps.Length];
                for (int i = 0; i < ps.Length; i++) args[i] = ps[i].ParameterType.IsValueType ? Activator.CreateInstance(ps[i].ParameterType) : null;
                try { var o = (Object)ctor.Invoke(args); o.name = name; return o; }
                catch (Exception) { }
            }
            return null;
        }
    }
}
