/*
 * Reads the boolean signals as the bits of a binary number, with element i worth 2 to the power i,
 * and outputs the sum whenever any bit changes. For example, true, false, true gives 1 + 4 = 5,
 * and no true signals give 0.
 */
using UnityEngine;

namespace PritaVo.Logic.Decimal
{
    public class BinaryToIntegerSignal : IntegerSignal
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
            var value = 0;
            
            for (int i = 0; i < signals.Length; i++)
            {
                if (signals[i].Value)
                {
                    value += (int)System.Math.Pow(2, i);
                }
            }

            Set(value);
        }
    }
}
