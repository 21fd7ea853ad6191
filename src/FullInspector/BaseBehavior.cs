using FullInspector.Internal;
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace FullInspector {
    /// <summary>
    /// A MonoBehaviour whose members that Unity cannot serialize are kept as strings, through
    /// JsonNetSerializer, and read back when it wakes.
    /// </summary>
    public abstract class BaseBehavior : CommonBaseBehavior, ISerializedObject {
        /// <summary>
        /// Names of the saved properties; each pairs with the string at the same index in
        /// _serializedStateValues.
        /// </summary>
        [SerializeField]
        private List<string> _serializedStateKeys = new List<string>();

        [SerializeField]
        private List<string> _serializedStateValues = new List<string>();

        /// <summary>
        /// Subclasses that override this must call base.Awake() so their state is restored.
        /// </summary>
        protected virtual void Awake() {
            RestoreState();
        }

        public void SaveState() {
            var serializer = ObjectCache.GetInstance<JsonNetSerializer>();
            var keys = new List<string>();
            var values = new List<string>();

            foreach (var property in SerializedPropertySet.GetPropertySet(GetType()).Properties) {
                keys.Add(property.Name);
                values.Add(serializer.Serialize(property.MemberInfo, Read(property.MemberInfo)));
            }

            _serializedStateKeys = keys;
            _serializedStateValues = values;
        }

        public void RestoreState() {
            if (_serializedStateKeys == null || _serializedStateValues == null) {
                return;
            }

            var serializer = ObjectCache.GetInstance<JsonNetSerializer>();
            var propertySet = SerializedPropertySet.GetPropertySet(GetType());
            int count = Math.Min(_serializedStateKeys.Count, _serializedStateValues.Count);

            for (int i = 0; i < count; ++i) {
                // A name no longer among the serialized properties, e.g. a removed member, is
                // skipped.
                var property = propertySet.GetProperty(_serializedStateKeys[i]);
                if (property == null) {
                    continue;
                }

                Write(property.MemberInfo, serializer.Deserialize(property.MemberInfo, _serializedStateValues[i]));
            }
        }

        private object Read(MemberInfo member) {
            var field = member as FieldInfo;
            if (field != null) {
                return field.GetValue(this);
            }

            return ((PropertyInfo)member).GetValue(this, null);
        }

        private void Write(MemberInfo member, object value) {
            var field = member as FieldInfo;
            if (field != null) {
                field.SetValue(this, value);
                return;
            }

            // Goes through the setter, so a property with side effects runs them here.
            ((PropertyInfo)member).SetValue(this, value, null);
        }
    }
}
