using System;
using System.Reflection;

namespace FullInspector.Internal {
    public static class TypeExtensions {
        /// <summary>
        /// Returns the first attribute of type T on the member, inherited ones included, or null
        /// when there is none.
        /// </summary>
        public static T GetAttribute<T>(MemberInfo element) where T : Attribute {
            var attributes = element.GetCustomAttributes(typeof(T), true);
            if (attributes.Length == 0) {
                return null;
            }

            return (T)attributes[0];
        }
    }
}
