using UnityEngine;

namespace FullInspector.Internal {
    /// <summary>
    /// A base class that all MonoBehaviors should derive from.
    /// </summary>
    public class CommonBaseBehavior : MonoBehaviour {
    }
}
