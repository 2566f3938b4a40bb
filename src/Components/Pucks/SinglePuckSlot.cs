/*
 * Slot that holds at most one puck and forwards clicks to its PuckEcosystem, which decides what
 * happens.
 */
using UnityEngine;
using PritaVo.Interfaces;

namespace PritaVo.Components.Pucks
{
    public class SinglePuckSlot : PuckSlot, IInteractable
    {
        [SerializeField]
        private PuckEcosystem ecosystem;

        [SerializeField]
        private Vector3 puckLocalPosition;

        private Puck _puck;

        public override Puck TopPuck => _puck;
        public override Vector3 PuckLocalPosition => puckLocalPosition;
        public override bool IsFull => _puck != null;

        public override bool CanAdd(Puck puck)
        {
            // The puck argument is ignored; any puck fits an empty slot.
            return !IsFull;
        }

        public override void Add(Puck puck)
        {
            // Add does not check IsFull; callers use CanAdd first, since adding to a full slot
            // drops the old reference.
            _puck = puck;
            _puck.transform.SetParent(transform);

            _puck.MoveTo(puckLocalPosition);
        }

        public override bool TryRemove(out Puck puck)
        {
            if (!_puck)
            {
                puck = null;
                return false;
            }

            puck = _puck;
            // Removing only clears the reference; the puck stays parented here until a caller
            // moves it.
            _puck = null;

            return true;
        }

        public void Interact(bool buttonDown)
        {
            // Only button-down presses reach the ecosystem.
            if (!buttonDown) return;

            ecosystem.OnPuckSlotClicked(this);
        }
    }
}
