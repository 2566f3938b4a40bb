/*
 * Links the increment and decrement buttons to one clock picked by an integer function signal. The
 * signal value picks the clock by index and its parity picks the unit. The clock is looked up
 * again on each press, so changing the signal retargets the buttons.
 */
using System.Collections.Generic;
using PritaVo.Components;
using PritaVo.Logic.Binary;
using UnityEngine;

namespace PritaVo.Gameplay
{
    public class ButtonClockController : MonoBehaviour
    {
        [SerializeField] 
        private Signal<int> functionSignal;
        
        [SerializeField] 
        private List<Clock> clocks;
        
        [SerializeField] 
        private ButtonInteractable incrementButton;
        [SerializeField] 
        private ButtonInteractable decrementButton;

        public void AddClock(Clock clock)
        {
            // Duplicates are skipped, so EnableClockComponent may register the same clock on each
            // enable.
            if (clocks.Contains(clock)) return;
            clocks.Add(clock);
        }
        
        private void OnEnable()
        {
            incrementButton.OnPressed += OnIncrement;
            decrementButton.OnPressed += OnDecrement;
        }

        private void OnDisable()
        {
            incrementButton.OnPressed -= OnIncrement;
            decrementButton.OnPressed -= OnDecrement;
        }

        private void OnIncrement()
        {
            var clock = GetClock();
            // An odd function value steps minutes by 5 and an even one steps hours by 1.
            if (functionSignal.Value % 2 != 0)
            {
                clock.CycleMinutes(5);
            }
            else
            {
                clock.CycleHours(1);
            }
        }
        
        private void OnDecrement()
        {
            var clock = GetClock();
            // Mirrors OnIncrement with negative steps.
            if (functionSignal.Value % 2 != 0)
            {
                clock.CycleMinutes(-5);
            }
            else
            {
                clock.CycleHours(-1);
            }
        }

        private Clock GetClock()
        {
            int index = functionSignal.Value;
            // Wraps in both directions: with 3 clocks, value 4 gives 1 and -1 gives (-1 + 3) % 3 =
            // 2. The list must not be empty, because modulo by zero throws.
            index = (index % clocks.Count + clocks.Count) % clocks.Count;
            return clocks[index];
        }
    }
}
