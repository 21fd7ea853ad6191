using System;

namespace FullInspector {
    /// <summary>
    /// Always show a property or field in the inspector
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class ShowInInspectorAttribute : Attribute {
    }
}
