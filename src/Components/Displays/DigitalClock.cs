/*
 * Splits a SimpleTime into four decimal digits and passes each to its own Display<int>, using the
 * tens and ones of the hours and of the minutes.
 */
using PritaVo.Common;
using UnityEngine;

namespace PritaVo.Components.Displays
{
    public class DigitalClock : Display<SimpleTime>
    {
        [SerializeField]
        private Display<int> firstHourDigit;

        [SerializeField]
        private Display<int> secondHourDigit;

        [SerializeField]
        private Display<int> firstMinuteDigit;

        [SerializeField]
        private Display<int> secondMinuteDigit;

        public override void Clear()
        {
            firstHourDigit.Clear();
            secondHourDigit.Clear();

            firstMinuteDigit.Clear();
            secondMinuteDigit.Clear();
        }

        public override void Set(SimpleTime value)
        {
            // Integer division and remainder pick the digits: 9:05 sends 0, 9, 0, 5.
            firstHourDigit.Set(value.Hours / 10);
            secondHourDigit.Set(value.Hours % 10);

            firstMinuteDigit.Set(value.Minutes / 10);
            secondMinuteDigit.Set(value.Minutes % 10);
        }
    }
}
