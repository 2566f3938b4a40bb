/*
 * Outputs how many of the boolean signals are currently true, so three true out of five gives 3
 * and an empty array gives 0. Any input change recounts, and so does enabling.
 */
using System.Linq;
using UnityEngine;

namespace PritaVo.Logic.Decimal
{
    public class CountBinaryToIntegerSignal : IntegerSignal
    {
        [SerializeField]
        private Binary.Signal<bool>[] signals;
        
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
            Set(signals.Count(signal => signal.Value));
        }
    }
}
