using System;

namespace FullInspector {
    /// <summary>
    /// Represents a tooltip on any property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class TooltipAttribute : Attribute {
        /// <summary>
        /// Stored as given, without any check for null or empty text.
        /// </summary>
        public string Tooltip;

        public TooltipAttribute(string tooltip) {
            Tooltip = tooltip;
        }
    }
}
