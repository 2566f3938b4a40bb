/*
 * Sets exactly one restricted-slot signal true, picked by a random generator seeded from the
 * clocks' hours and minutes. Within one run the same readings always pick the same slot. It
 * recomputes when enabled and after each clock change.
 */
using System;
using PritaVo.Components;
using PritaVo.Logic.Binary;
using UnityEngine;

namespace PritaVo.Gameplay
{
    public class TableRestrictedSlots : MonoBehaviour
    {
        [SerializeField] 
        private ConstantBinarySignal[] restrictedSlots;
        [SerializeField]
        private Clock[] clocks;
        
        private void OnEnable()
        {
            foreach (var clock in clocks)
            {
                clock.OnChanged += OnClockChanged;
            }
            // Applies the current readings at once instead of waiting for a change.
            OnClockChanged();
        }

        private void OnDisable()
        {
            foreach (var clock in clocks)
            {
                clock.OnChanged -= OnClockChanged;
            }
        }

        private void OnClockChanged()
        {
            var hash = GetHashFromClocks();
            var random = new System.Random(hash);
            // Next(n) returns 0..n-1, so a nonempty array always gets one true slot; an empty
            // array sets nothing.
            var index = random.Next(restrictedSlots.Length);
            for (int i = 0; i < restrictedSlots.Length; i++)
            {
                var slot = restrictedSlots[i];
                slot.SetValue(i == index);
            }
        }

        private int GetHashFromClocks()
        {
            // Clock order matters: the same times in another order give a different hash.
            var hash = new HashCode();
            foreach (var clock in clocks)
            {
                hash.Add(clock.Time.Hours);
                hash.Add(clock.Time.Minutes);
            }
            return hash.ToHashCode();
        }
    }
}
