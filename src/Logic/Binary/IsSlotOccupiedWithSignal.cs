/*
 * Outputs whether the top puck in one slot is of the configured kind, re-reading the slot on every
 * ecosystem change.
 */
using PritaVo.Components.Pucks;
using UnityEngine;

namespace PritaVo.Logic.Binary
{
    public class IsSlotOccupiedWithSignal : BinarySignal
    {
        [SerializeField]
        private PuckEcosystem ecosystem;
        
        [SerializeField]
        private PuckSlot slot;
        
        [SerializeField]
        private int puckKind;

        private void OnEnable()
        {
            ecosystem.OnChanged += OnEcosystemChanged;
            OnEcosystemChanged();
        }

        private void OnDisable()
        {
            ecosystem.OnChanged -= OnEcosystemChanged;
        }

        private void OnEcosystemChanged()
        {
            // An empty slot counts as false for any puckKind, and this null check keeps Kind from
            // being read on a missing puck.
            if (slot.TopPuck == null)
            {
                Set(false);
                return;
            }
            
            Set(slot.TopPuck.Kind == puckKind);
        }
    }
}
