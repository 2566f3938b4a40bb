/*
 * Outputs true unless the clock reads exactly zero hours and zero minutes, so 0:05 gives true and
 * 0:00 gives false. It re-evaluates on each clock change and on enable.
 */
using PritaVo.Components;
using UnityEngine;

namespace PritaVo.Logic.Binary
{
    public class ClockIsNotZeroSignal : BinarySignal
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
            Set(clock.Time.Hours != 0 || clock.Time.Minutes != 0);
        }
    }
}
