namespace FullInspector {
    /// <summary>
    /// An object that keeps the members Unity cannot serialize as strings of its own.
    /// FullInspectorSaveManager calls these on every live instance.
    /// </summary>
    public interface ISerializedObject {
        /// <summary>
        /// Writes the current member values into the serialized state.
        /// </summary>
        void SaveState();

        /// <summary>
        /// Reads the serialized state back into the members.
        /// </summary>
        void RestoreState();
    }
}
