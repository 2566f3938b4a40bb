/*
 * Outputs the inverse of one boolean signal. It is recomputed whenever that signal raises
 * OnChanged and once when enabled.
 */
using UnityEngine;

namespace PritaVo.Logic.Binary
{
    public class NotSignal : BinarySignal
    {
        [SerializeField]
        private Signal<bool> signal;
        
        private void OnEnable()
        {
            signal.OnChanged += OnSignalChanged;
            OnSignalChanged();
        }

        private void OnDisable()
        {
            signal.OnChanged -= OnSignalChanged;
        }

        private void OnSignalChanged()
        {
            Set(!signal.Value);
        }
    }
}
