// Stand-in for UnityEngine.JsonUtility, handed on to Newtonsoft.Json with Unity's field rules: public fields and
// [SerializeField] non-public fields, no properties, [NonSerialized]/static/readonly skipped, only types Unity would
// serialize (primitives, strings, enums, [Serializable] classes/structs, arrays and Lists of them); null strings and
// collections are written empty and null nested objects as a default instance (to Unity's depth of 10, and not inside
// an object of the same type), and reading replaces collections rather than appending.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityFieldResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            NullValueHandling = NullValueHandling.Include,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            FloatFormatHandling = FloatFormatHandling.String,
        };

        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            var serializer = JsonSerializer.Create(settings);
            using var sw = new StringWriter();
            using (var writer = new JsonTextWriter(sw) { Formatting = prettyPrint ? Formatting.Indented : Formatting.None, Indentation = 4 })
                serializer.Serialize(writer, obj);
            return sw.ToString();
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        /// <summary>
        /// Unlike this stub, Unity's FromJson rejects target types derived from UnityEngine.Object,
        /// such as MonoBehaviour or ScriptableObject, and throws an ArgumentException; no such
        /// check is made here.
        /// </summary>
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return type.IsValueType ? Activator.CreateInstance(type) : null;
            return JsonConvert.DeserializeObject(json, type, settings);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (string.IsNullOrEmpty(json)) return;
            JsonConvert.PopulateObject(json, objectToOverwrite, settings);
        }

        private sealed class UnityFieldResolver : DefaultContractResolver
        {
            // The types of the objects being written, outermost first (to stop a default instance recursing).
            [ThreadStatic] private static List<Type> writing;

            protected override JsonContract CreateContract(Type objectType)
            {
                // Unity-serializable plain classes/structs are always written field by field.
                if (IsPlainSerializable(objectType)) return CreateObjectContract(objectType);
                return base.CreateContract(objectType);
            }

            protected override JsonObjectContract CreateObjectContract(Type objectType)
            {
                var contract = base.CreateObjectContract(objectType);
                bool hasDefaultCtor = objectType.IsValueType
                    || objectType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
                contract.DefaultCreator = hasDefaultCtor
                    ? () => Activator.CreateInstance(objectType, true)
                    : () => RuntimeHelpers.GetUninitializedObject(objectType);
                contract.DefaultCreatorNonPublic = false;
                contract.OnSerializingCallbacks.Add((o, c) => (writing ??= new List<Type>()).Add(objectType));
                contract.OnSerializedCallbacks.Add((o, c) => writing.RemoveAt(writing.Count - 1));
                return contract;
            }

            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var members = new List<MemberInfo>();
                var chain = new List<Type>();
                for (var t = objectType; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType) chain.Insert(0, t);
                foreach (var t in chain)
                {
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                        if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                        if (!IsFieldType(f.FieldType)) continue;
                        members.Add(f);
                    }
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                property.Writable = true;
                var field = (FieldInfo)member;
                var inner = property.ValueProvider;
                property.ValueProvider = new EmptyForNull(inner, field.FieldType);
                return property;
            }

            private static bool IsPlainSerializable(Type t)
                => !t.IsPrimitive && !t.IsEnum && t != typeof(string) && !t.IsArray && !t.IsAbstract && !t.IsInterface
                   && !t.IsGenericTypeDefinition && t.IsDefined(typeof(SerializableAttribute), false)
                   && !typeof(Object).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly
                   && !typeof(Delegate).IsAssignableFrom(t)
                   && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>));

            private static bool IsElementType(Type t) => IsLeaf(t) || IsPlainSerializable(t);
            private static bool IsLeaf(Type t) => (t.IsPrimitive && t != typeof(IntPtr) && t != typeof(UIntPtr)) || t.IsEnum || t == typeof(string);

            internal static bool IsFieldType(Type t)
            {
                if (t.IsArray) return t.GetArrayRank() == 1 && IsElementType(t.GetElementType());
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsElementType(t.GetGenericArguments()[0]);
                return IsElementType(t);
            }

            // Unity writes no nulls: "" for strings, [] for collections, a default object (to depth 10) for classes.
            private sealed class EmptyForNull : IValueProvider
            {
                private readonly IValueProvider inner;
                private readonly Type type;
                public EmptyForNull(IValueProvider inner, Type type) { this.inner = inner; this.type = type; }
                public void SetValue(object target, object value) => inner.SetValue(target, value);
                public object GetValue(object target)
                {
                    object v = inner.GetValue(target);
                    if (v != null) return v;
                    if (type == typeof(string)) return "";
                    if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
                    if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
                    if (!type.IsValueType && writing != null && writing.Count < 10 && !writing.Contains(type)
                        && type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                        return Activator.CreateInstance(type, true);
                    return null;
                }
            }
        }
    }
}
