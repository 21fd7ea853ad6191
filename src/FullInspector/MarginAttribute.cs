using System;

namespace FullInspector {
    /// <summary>
    /// Add spacing above a property or field in the inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class MarginAttribute : Attribute {
        /// <summary>
        /// Stored as given; no range check is applied, so negative values pass through.
        /// </summary>
        public int Margin;

        public MarginAttribute(int margin) {
            Margin = margin;
        }
    }
}
