// Stand-in for Unity's UnityEngine.Object: names, the "destroyed is null" equality, Instantiate
// and Destroy.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string _name;

        internal bool Destroyed;
        internal bool Dying;

        public virtual string name
        {
            get => _name;
            set => _name = value;
        }

        public static implicit operator bool(Object obj)
        {
            return !IsNull(obj);
        }

        public static bool operator ==(Object left, Object right)
        {
            bool leftNull = IsNull(left);
            bool rightNull = IsNull(right);
            if (leftNull || rightNull) return leftNull && rightNull;
            return ReferenceEquals(left, right);
        }

        public static bool operator !=(Object left, Object right)
        {
            return !(left == right);
        }

        public override bool Equals(object other)
        {
            return other is Object obj ? this == obj : other == null && IsNull(this);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        /// <summary>
        /// Unity writes the type's full name with its namespace, as "Cube
        /// (UnityEngine.GameObject)"; this stub writes only the short name, as "Cube (GameObject)".
        /// </summary>
        public override string ToString()
        {
            return $"{name} ({GetType().Name})";
        }

        private static bool IsNull(Object obj)
        {
            return obj is null || obj.Destroyed;
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Engine.Clone(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent)
            where T : Object
        {
            return Engine.Clone(original, parent, true, position, rotation);
        }

        /// <summary>
        /// OnDisable runs at once; the object is gone at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!obj || obj.Dying) return;
            if (obj is GameObject gameObject)
            {
                // A dying object is no longer live, so neither are its components.
                foreach (var child in gameObject.GetComponentsInChildren<Transform>(true))
                {
                    child.gameObject.Dying = true;
                }
                Engine.Refresh(gameObject, true);
            }
            else if (obj is Component component)
            {
                component.Dying = true;
                Engine.Refresh(component);
            }
            Engine.DestroyQueue.Add(obj);
        }
    }
}
