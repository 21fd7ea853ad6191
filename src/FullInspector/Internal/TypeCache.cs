using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace FullInspector.Internal {
    /// <summary>
    /// The members of a type that serialization considers.
    /// </summary>
    public sealed class TypeMetadata {
        public TypeMetadata(Type type) {
            var properties = new List<PropertyMetadata>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

            // Walks from the type to its bases, stopping before MonoBehaviour, so engine members
            // are never included.
            for (Type current = type; current != null && current != typeof(MonoBehaviour) && current != typeof(object); current = current.BaseType) {
                foreach (var field in current.GetFields(flags)) {
                    // Skips the hidden backing fields of auto-properties.
                    if (field.IsDefined(typeof(CompilerGeneratedAttribute), false)) {
                        continue;
                    }

                    properties.Add(new PropertyMetadata(field));
                }

                foreach (var property in current.GetProperties(flags)) {
                    if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0) {
                        properties.Add(new PropertyMetadata(property));
                    }
                }
            }

            Properties = properties;
        }

        /// <summary>
        /// Instance fields and read/write properties, the type's own first, then each base's.
        /// </summary>
        public List<PropertyMetadata> Properties { get; private set; }
    }

    /// <summary>
    /// Builds each type's metadata once and keeps it for the life of the domain.
    /// </summary>
    public static class TypeCache {
        private static Dictionary<Type, TypeMetadata> _cache = new Dictionary<Type, TypeMetadata>();

        public static TypeMetadata FindTypeMetadata(Type type) {
            TypeMetadata metadata;
            if (_cache.TryGetValue(type, out metadata) == false) {
                metadata = new TypeMetadata(type);
                _cache[type] = metadata;
            }

            return metadata;
        }
    }
}
