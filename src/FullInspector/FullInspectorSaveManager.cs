using FullInspector.Internal;
using UnityEngine;

namespace FullInspector {
    /// <summary>
    /// Brute force operation to save / restore the state of FullSerializer based serializers.
    /// Note that you should NOT call these during Awake or OnGUI
    /// </summary>
    public static class FullInspectorSaveManager {
        /// <summary>
        /// Save the state of all ISerializedObject's in the scene.
        /// </summary>
        public static void SaveAll () {
            // Visits every type deriving from ISerializedObject and finds its live scene
            // instances, so cost grows with types times objects.
            foreach (var type in SimpleReflectionUtilities.AllSimpleTypesDerivingFrom(typeof(ISerializedObject))) {
                var all = Object.FindObjectsOfType(type);
                for (int i = 0; i < all.Length; ++i) {
                    // The cast holds because FindObjectsOfType returns only instances of a type
                    // that derives from ISerializedObject.
                    var obj = (ISerializedObject)all[i];
                    obj.SaveState();
                }
            }
        }

        /// <summary>
        /// Restore the state of all ISerializedObject's in the scene.
        /// </summary>
        public static void RestoreAll () {
            // Same traversal as SaveAll; restore order follows type enumeration order, with each
            // object restoring on its own.
            foreach (var type in SimpleReflectionUtilities.AllSimpleTypesDerivingFrom(typeof(ISerializedObject))) {
                var all = Object.FindObjectsOfType(type);
                for (int i = 0; i < all.Length; ++i) {
                    var obj = (ISerializedObject)all[i];
                    obj.RestoreState();
                }
            }
        }
    }
}
