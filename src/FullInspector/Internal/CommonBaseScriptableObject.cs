using UnityEngine;

namespace FullInspector.Internal {
    /// <summary>
    /// A base class that all ScriptableObject should derive from.
    /// </summary>
    public class CommonBaseScriptableObject : ScriptableObject {
    }
}
