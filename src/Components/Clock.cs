/*
 * Holds a SimpleTime, shows it on a Display and raises OnChanged after each minute or hour step.
 * In 12-hour mode each new time goes through ToAmPm before it is shown.
 */
using PritaVo.Common;
using PritaVo.Components.Displays;
using UnityEngine;

namespace PritaVo.Components
{
    public class Clock : MonoBehaviour
    {
        [SerializeField] 
        private Display<SimpleTime> display;
        [SerializeField]
        private SimpleTime time = new SimpleTime(0, 0);
        [SerializeField]
        private bool is24Hour = true;
        
        public SimpleTime Time => time;
        public event System.Action? OnChanged;
        
        private void Start()
        {
            display.Set(time);
        }

        public void CycleMinutes(int minutes)
        {
            // Adding 60 before the modulo keeps small negative steps in range: 3 minus 5 gives 58.
            // A minute wrap never changes the hour.
            minutes = time.Minutes + minutes + 60;
            minutes %= 60;
            time = new SimpleTime(time.Hours, minutes);
            if (!is24Hour) time = time.ToAmPm();
            display.Set(time);
            OnChanged?.Invoke();
        }
        
        public void CycleHours(int hours)
        {
            // The +24 offset mirrors the minute step for negative hours; the wrap itself is left
            // to SimpleTime.AddHours.
            time.AddHours(hours + 24);
            if (!is24Hour) time = time.ToAmPm();
            display.Set(time);
            OnChanged?.Invoke();
        }
    }
}
