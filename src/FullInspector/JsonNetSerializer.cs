using Newtonsoft.Json;
using System;
using System.Reflection;

namespace FullInspector {
    /// <summary>
    /// Serializes through Newtonsoft.Json, using the field or property type as the storage type.
    /// </summary>
    public class JsonNetSerializer : BaseSerializer {
        internal override string Serialize(MemberInfo storageType, object value) {
            return JsonConvert.SerializeObject(value, GetStorageType(storageType), null);
        }

        internal override object Deserialize(MemberInfo storageType, string serializedState) {
            return JsonConvert.DeserializeObject(serializedState, GetStorageType(storageType));
        }

        /// <summary>
        /// A field or property gives its declared type; a Type is used as it is.
        /// </summary>
        private static Type GetStorageType(MemberInfo member) {
            var field = member as FieldInfo;
            if (field != null) {
                return field.FieldType;
            }

            var property = member as PropertyInfo;
            if (property != null) {
                return property.PropertyType;
            }

            var type = member as Type;
            if (type != null) {
                return type;
            }

            throw new InvalidOperationException("Unable to get storage type for " + member);
        }
    }
}
