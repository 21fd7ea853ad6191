using System;
using System.Reflection;

namespace FullInspector {
    /// <summary>
    /// Serializes and deserializes MemberInfo and object pairings.
    /// </summary>
    public abstract class BaseSerializer {
        /// <summary>
        /// Saves the given object out to an opaque string.
        /// </summary>
        /// <param name="storageType">The type of object that the variable is being stored to</param>
        /// <param name="value">The object to save out</param>
        /// <returns>String representation of the object</returns>
        internal abstract string Serialize(MemberInfo storageType, object value);

        /// <summary>
        /// Restore the previously serialized object
        /// </summary>
        /// <param name="storageType">The type of object that the variable is expecting to receive</param>
        /// <param name="serializedState">The serialized state, previously returned by Serialize(...)</param>
        /// <returns>The deserialized object</returns>
        internal abstract object Deserialize(MemberInfo storageType, string serializedState);

        /// <summary>
        /// Only subclasses construct this, and since both members are internal abstract, only code
        /// in this assembly can override them.
        /// </summary>
        protected BaseSerializer() {
        }
    }
}
