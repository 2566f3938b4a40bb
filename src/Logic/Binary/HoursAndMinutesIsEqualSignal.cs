/*
 * Outputs true when the clock's hour number equals its minute number, as at 7:07 or 0:00. It
 * rechecks on each clock change and on enable.
 */
using PritaVo.Components;
using UnityEngine;

namespace PritaVo.Logic.Binary
{
    public class HoursAndMinutesIsEqualSignal : BinarySignal
    {
        [SerializeField]
        private Clock clock;

        private void OnEnable()
        {
            clock.OnChanged += OnClockChanged;
            OnClockChanged();
        }

        private void OnDisable()
        {
            clock.OnChanged -= OnClockChanged;
        }

        private void OnClockChanged()
        {
            Set(clock.Time.Hours == clock.Time.Minutes);
        }
    }
}
