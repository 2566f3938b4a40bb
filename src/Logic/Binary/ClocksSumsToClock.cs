/*
 * Outputs whether sumClock shows the total of clock1 and clock2, as computed by the time type's +
 * operator and compared with Equals. A change on any of the three clocks triggers a recheck.
 */
using PritaVo.Common;
using PritaVo.Components;
using UnityEngine;

namespace PritaVo.Logic.Binary
{
    public class ClocksSumsToClock : BinarySignal
    {
        [SerializeField]
        private Clock clock1;
        
        [SerializeField]
        private Clock clock2;
        
        [SerializeField]
        private Clock sumClock;

        private void OnEnable()
        {
            clock1.OnChanged += OnClockChanged;
            clock2.OnChanged += OnClockChanged;
            // The sum clock is watched too, so setting it to match the other two flips the output
            // even when neither addend changes.
            sumClock.OnChanged += OnClockChanged;
            
            OnClockChanged();
        }

        private void OnDisable()
        {
            clock1.OnChanged -= OnClockChanged;
            clock2.OnChanged -= OnClockChanged;
            sumClock.OnChanged -= OnClockChanged;
        }

        private void OnClockChanged()
        {
            var time = clock1.Time + clock2.Time;

            Set(sumClock.Time.Equals(time));
        }
    }
}
