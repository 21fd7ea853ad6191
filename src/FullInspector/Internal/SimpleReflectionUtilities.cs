using System;
using System.Collections.Generic;
using System.Reflection;

namespace FullInspector.Internal {
    public static class SimpleReflectionUtilities {
        /// <summary>
        /// Every non-abstract, non-generic type of the loaded assemblies that can be assigned to
        /// baseType, itself included. Assemblies are read again on each call, so ones loaded later
        /// are seen.
        /// </summary>
        public static IEnumerable<Type> AllSimpleTypesDerivingFrom(Type baseType) {
            var result = new List<Type>();

            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) {
                Type[] types;
                try {
                    types = assembly.GetTypes();
                } catch (ReflectionTypeLoadException e) {
                    // Keeps the types that did load.
                    types = e.Types;
                }

                foreach (Type type in types) {
                    if (type == null || type.IsAbstract || type.IsGenericType) {
                        continue;
                    }

                    if (baseType.IsAssignableFrom(type)) {
                        result.Add(type);
                    }
                }
            }

            return result;
        }
    }
}
