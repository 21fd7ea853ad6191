using System.Reflection;

namespace FullInspector.Internal {
    /// <summary>
    /// One field or read/write property of an inspected type.
    /// </summary>
    public sealed class PropertyMetadata {
        public PropertyMetadata(FieldInfo field) {
            MemberInfo = field;
            Name = field.Name;
            IsPublic = field.IsPublic;
        }

        /// <summary>
        /// A property counts as public only when both its getter and setter are public.
        /// </summary>
        public PropertyMetadata(PropertyInfo property) {
            MemberInfo = property;
            Name = property.Name;
            IsPublic = property.GetGetMethod() != null && property.GetSetMethod() != null;
        }

        /// <summary>
        /// The member's name as declared.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// The FieldInfo or PropertyInfo this describes.
        /// </summary>
        public MemberInfo MemberInfo { get; private set; }

        public bool IsPublic { get; private set; }
    }
}
