/*
 * Chains several modifiers into one, feeding each modifier's output into the next in array order,
 * and re-raises OnChanged when any of them changes. Enable must be called before Modify has any
 * effect. While the chain is disabled, Modify returns its input unchanged, and with no modifiers
 * it also returns the input.
 */
using System;
using PritaVo.Interfaces;

namespace PritaVo.Logic
{
    public class ValueCombinedModifier<T> : IValueModifier<T>
    {
        private readonly IValueModifier<T>[] _modifiers;
        private bool _enabled;
        
        public event Action OnChanged;
        
        public ValueCombinedModifier(params IValueModifier<T>[] modifiers)
        {
            _modifiers = modifiers;
        }

        private void OnModifierChanged()
        {
            OnChanged?.Invoke();
        }
        
        public void Enable()
        {
            // The flag keeps repeated Enable calls from subscribing the handler to each modifier
            // more than once, and Disable uses the same guard.
            if(_enabled) return;
            
            foreach (var modifier in _modifiers)
            {
                modifier.OnChanged += OnModifierChanged;
            }

            _enabled = true;
        }

        public void Disable()
        {
            if(!_enabled) return;
            
            foreach (var modifier in _modifiers)
            {
                modifier.OnChanged -= OnModifierChanged;
            }
            
            _enabled = false;
        }

        public T Modify(T value)
        {
            if(!_enabled) return value;
            
            foreach (var modifier in _modifiers)
            {
                // With two offset modifiers of +2 and +3 both active, 10 becomes 12 and then 15.
                value = modifier.Modify(value);
            }

            return value;
        }
    }
}
