/*
 * Outputs whether an integer signal is strictly below the threshold and rechecks on each change.
 * With threshold 3, a value of 3 gives false and 2 gives true.
 */
using UnityEngine;

namespace PritaVo.Logic.Binary
{
    public class LessThanSignal : BinarySignal
    {
        [SerializeField]
        private Signal<int> signal;
        
        [SerializeField]
        private int threshold;
        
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
            Set(signal.Value < threshold);
        }
    }
}
