using System;

namespace FullInspector {
    /// <summary>
    /// Prevent a field from being serialized
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class NotSerializedAttribute : Attribute {
    }
}
