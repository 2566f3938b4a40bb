/*
 * Outputs true while at least one listed signal is true, recomputing on any of their changes and
 * once on enable. An empty array yields false, because Any over no items is false.
 */
using System.Linq;
using UnityEngine;

namespace PritaVo.Logic.Binary
{
    public class OrSignal : BinarySignal
    {
        [SerializeField]
        private BinarySignal[] signals;
        
        protected override bool DisabledValue => false;
        
        private void OnEnable()
        {
            foreach (var signal in signals)
            {
                signal.OnChanged += OnSignalChanged;
            }
            
            OnSignalChanged();
        }
        
        private void OnDisable()
        {
            foreach (var signal in signals)
            {
                signal.OnChanged -= OnSignalChanged;
            }
        }

        private void OnSignalChanged()
        {
            var value = signals.Any(signal => signal.Value);
            
            Set(value);
        }
    }
}
