/*
 * Base for values that notify on change. Subclasses call Set, which stores the value and raises
 * OnChanged only when it differs. A disabled component reports DisabledValue instead of the stored
 * value.
 */
using System;
using UnityEngine;

namespace PritaVo.Logic.Binary
{
    public abstract class Signal<T> : MonoBehaviour
        where T: IEquatable<T>
    {
        protected abstract T DisabledValue { get; }
        
        private T _value;
        /// <summary>
        /// Toggling enabled changes Value but raises no OnChanged.
        /// </summary>
        public T Value => enabled ? _value : DisabledValue;
        public event Action? OnChanged;
        
        protected void Set(T value)
        {
            if (_value.Equals(value)) return;
            _value = value;
            OnChanged?.Invoke();
        }
    }
}
