/*
 * Outputs the negation of the slot's IsFull flag. It listens to the whole ecosystem rather than to
 * the slot, so any change there re-reads this one slot.
 */
using PritaVo.Components.Pucks;
using UnityEngine;

namespace PritaVo.Logic.Binary
{
    public class IsSlotEmptySignal : BinarySignal
    {
        [SerializeField]
        private PuckEcosystem ecosystem;
        
        [SerializeField]
        private PuckSlot slot;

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
            Set(!slot.IsFull);
        }
    }
}
