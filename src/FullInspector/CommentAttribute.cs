using System;

namespace FullInspector {
    /// <summary>
    /// Represents a comment that can be applied to any property or field to denote it
    /// in the inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct |
        AttributeTargets.Field | AttributeTargets.Property)]
    public class CommentAttribute : Attribute {
        /// <summary>
        /// Text shown in the inspector; unlike the other attributes here, this one may also mark
        /// classes and structs.
        /// </summary>
        public string Comment;

        public CommentAttribute(string comment) {
            Comment = comment;
        }
    }
}
