// Part of the stand-in for Unity's engine: finds and calls the lifecycle messages (Awake, OnEnable, Start, Update, ...)
// by reflection, private ones included, on every Component subclass; an exception is logged and play goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Lifecycle
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly Assembly stubs = typeof(Object).Assembly;

        internal static bool IsStub(Type t) => t.Assembly == stubs;

        /// <summary>The most derived instance method of that name taking that many parameters, any visibility.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            var key = (type, name, args);
            if (cache.TryGetValue(key, out var found)) return found;
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (var m in t.GetMethods(All))
                    if (m.Name == name && m.GetParameters().Length == args && !m.IsGenericMethodDefinition) { found = m; break; }
                if (found != null) break;
            }
            cache[key] = found;
            return found;
        }

        internal static bool Has(Component c, string message) => FindMethod(c.GetType(), message, 0) != null;

        internal static void Call(Component c, string message)
        {
            var m = FindMethod(c.GetType(), message, 0);
            if (m != null) Run(c, m, null);
        }

        /// <summary>SendMessage: the method with one parameter taking the value, else the parameterless one.</summary>
        internal static void Send(Component c, string message, object value)
        {
            var m = FindMethod(c.GetType(), message, 1);
            if (m != null && (value == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
                Run(c, m, new[] { value });
            else if ((m = FindMethod(c.GetType(), message, 0)) != null)
                Run(c, m, null);
        }

        static void Run(Component c, MethodInfo m, object[] args)
        {
            try
            {
                var result = m.Invoke(c, args);
                if (result is IEnumerator routine && c is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
            catch (Exception e) { LogException(e); }
        }

        internal static void LogException(Exception e)
        {
            Console.Error.WriteLine(e.GetType().FullName + ": " + e.Message);
            Console.Error.WriteLine(e.StackTrace);
        }

        static bool IsEnabled(Component c) => !(c is Behaviour b) || b.enabledValue;

        /// <summary>Brings a component's lifecycle in line with its GameObject's activation and its enabled flag:
        /// Awake once when first active, OnEnable/OnDisable on each change, Start scheduled on the first enabling.</summary>
        internal static void Refresh(Component c)
        {
            if (c.destroyed || c.go == null || c.pendingSetup) return;
            bool active = c.go.activeInHierarchy;
            if (active && !c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
                if (c.destroyed) return;
                active = c.go.activeInHierarchy;
            }
            bool on = active && IsEnabled(c);
            if (on && !c.enabledState)
            {
                c.enabledState = true;
                Call(c, "OnEnable");
                if (c.startState == 0 && !c.destroyed) { c.startState = 1; Engine.pendingStarts.Add(c); }
            }
            else if (!on && c.enabledState)
            {
                c.enabledState = false;
                Call(c, "OnDisable");
            }
            if (!active && c is MonoBehaviour mb) mb.StopAllCoroutines();
        }

        /// <summary>Refresh for the GameObject and everything under it (after SetActive or a parent change).</summary>
        internal static void RefreshTree(GameObject g)
        {
            foreach (var c in g.components.ToArray()) Refresh(c);
            foreach (var child in g.transformRef.children.ToArray()) RefreshTree(child.go);
        }
    }
}
