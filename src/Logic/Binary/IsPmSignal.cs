/*
 * Outputs true from hour 12 onward, so 12:00 gives true and 11:59 gives false. It rechecks on each
 * clock change and when enabled.
 */
using PritaVo.Components;
using UnityEngine;

namespace PritaVo.Logic.Binary
{
    public class IsPmSignal : BinarySignal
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
            Set(clock.Time.Hours >= 12);
        }
    }
}
