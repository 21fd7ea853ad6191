using FullInspector.Internal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace FullInspector.Internal {
    /// <summary>
    /// Keeps one instance per type for the life of the domain; callers share it, so it must hold no
    /// per-call state.
    /// </summary>
    internal static class ObjectCache {
        /// <summary>
        /// Returns an instance of the given type. If a cache of this object is held, then the cached
        /// copy will be used. Otherwise, a new copy will be constructed.
        /// </summary>
        public static T GetInstance<T>() {
            object value;
            if (_instances.TryGetValue(typeof(T), out value) == false) {
                // Needs a public parameterless constructor or a struct type; otherwise Activator
                // throws and nothing is cached.
                value = Activator.CreateInstance<T>();
                _instances[typeof(T)] = value;
            }

            return (T)value;
        }

        private static Dictionary<Type, object> _instances = new Dictionary<Type, object>();
    }

    /// <summary>
    /// A set of serialized properties. This does NOT include properties that Unity can handle
    /// </summary>
    public class SerializedPropertySet {
        private Dictionary<string, PropertyMetadata> _nameToProperty;

        private SerializedPropertySet(Type type) {
            var metadata = TypeCache.FindTypeMetadata(type);

            // Keeps members passing IsSerialized but drops fields Unity already serializes, so
            // those are not stored twice.
            Properties = metadata.Properties.Where(IsSerialized).Where(property => IsSerializedByUnity(property.MemberInfo) == false).ToArray();
            _nameToProperty = new Dictionary<string, PropertyMetadata>();
            foreach (var property in Properties) {
                // A repeated name overwrites the earlier entry, so GetProperty returns the last
                // property with that name.
                _nameToProperty[property.Name] = property;
            }
        }

        private static bool IsSerializedByUnity(MemberInfo member) {
            // we never let properties be "serialized by unity", so we can just bail out here
            if (member is PropertyInfo) {
                return false;
            }

            // Recursive calls pass element types directly, so member may be a Type rather than a
            // field.
            Type memberType = member as Type;
            if (memberType == null) {
                var field = member as FieldInfo;
                memberType = field.FieldType;
            }

            if (memberType == null) {
                throw new InvalidOperationException("Unable to get type for " + member);
            }

            // Unity handles these itself, e.g. int, string or Texture2D members.
            if (memberType.IsPrimitive || memberType == typeof(string) ||
                typeof(UnityEngine.Object).IsAssignableFrom(memberType)) {
                return true;
            }

            // array, but not an array of arrays
            if (memberType.IsArray && memberType.GetElementType().IsArray == false &&
                IsSerializedByUnity(memberType.GetElementType())) {
                return true;
            }

            // list
            if (memberType.IsGenericType && memberType.GetGenericTypeDefinition() == typeof(List<>) &&
                IsSerializedByUnity(memberType.GetGenericArguments()[0])) {
                return true;
            }

            return false;
        }

        private static bool IsSerialized(PropertyMetadata property) {
            var attributeLookup = property.MemberInfo;
            // Public members count unless marked NonSerialized or NotSerialized; SerializeField or
            // Serializable includes any member, even private or marked ones.
            return ((TypeExtensions.GetAttribute<NonSerializedAttribute>(attributeLookup) == null &&
                     TypeExtensions.GetAttribute<NotSerializedAttribute>(attributeLookup) == null &&
                     property.IsPublic) ||
                    TypeExtensions.GetAttribute<SerializeField>(attributeLookup) != null ||
                    TypeExtensions.GetAttribute<SerializableAttribute>(attributeLookup) != null);
        }

        private static Dictionary<Type, SerializedPropertySet> _cache = new Dictionary<Type, SerializedPropertySet>();

        public static SerializedPropertySet GetPropertySet(Type type) {
            SerializedPropertySet set;
            // Each type's set is built once and reused; the static cache is never cleared.
            if (_cache.TryGetValue(type, out set) == false) {
                set = new SerializedPropertySet(type);
                _cache[type] = set;
            }

            return set;
        }

        /// <summary>
        /// The properties that are serialized.
        /// </summary>
        public PropertyMetadata[] Properties { get; private set; }

        public PropertyMetadata GetProperty(string name) {
            PropertyMetadata p;
            // An unknown name yields the default value rather than an exception.
            _nameToProperty.TryGetValue(name, out p);
            return p;
        }
    }
}
