/*
 * Outputs true only while every listed signal is true, and recomputes whenever any of them raises
 * OnChanged. An empty list yields true, because All over no items is true.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PritaVo.Logic.Binary
{
    public class AndSignal : BinarySignal
    {
        [SerializeField]
        private List<BinarySignal> signals;

        public void AddSignal(BinarySignal signal)
        {
            signals.Add(signal);
            
            // Hooks the event only while enabled, because OnEnable subscribes every entry in the
            // list and would otherwise add this handler twice.
            if (enabled)
            {
                signal.OnChanged += OnSignalChanged;
            }
            
            OnSignalChanged();
        }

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
            var value = signals.All(signal => signal.Value);
            Set(value);
        }
    }
}
