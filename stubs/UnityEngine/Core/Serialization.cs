// Part of the stand-in for Unity's engine: which fields Unity would serialize (public or [SerializeField], not
// [NonSerialized], not static/readonly, of a type Unity can serialize). Used to fill a component's fields the way a
// scene would and to copy them on Instantiate.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Serialization
    {
        internal const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0) return false;
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
            return IsSerializableType(f.FieldType, 0);
        }

        internal static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        internal static bool IsSerializableType(Type t, int depth)
        {
            if (depth > 1) return false;   // no arrays of arrays
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), depth + 1);
            if (IsList(t)) return IsSerializableType(t.GetGenericArguments()[0], depth + 1);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericTypeDefinition) return false;
            if (Lifecycle.IsStub(t)) return t.IsValueType || (t.Attributes & TypeAttributes.Serializable) != 0;
            if (t.IsGenericType) return false;
            return (t.Attributes & TypeAttributes.Serializable) != 0;
        }

        internal static bool IsUnityEvent(Type t)
        {
            for (; t != null; t = t.BaseType)
                if (Lifecycle.IsStub(t) && t.Name.StartsWith("UnityEvent")) return true;
            return false;
        }
    }
}
