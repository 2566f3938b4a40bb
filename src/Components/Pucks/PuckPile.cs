/*
 * A slot that stacks pucks of one kind. Start spawns puckCount copies of the prefab, each with
 * this pile as its home, and the stack grows upward by puckSpacing per puck. It never reports
 * full, and it passes presses to the ecosystem.
 */
using System.Collections.Generic;
using PritaVo.Interfaces;
using UnityEngine;

namespace PritaVo.Components.Pucks
{
    public class PuckPile : PuckSlot, IInteractable
    {
        [SerializeField]
        private PuckEcosystem ecosystem;
        [SerializeField]
        private Puck puckPrefab;
        [SerializeField]
        private int puckCount = 4;
        [SerializeField]
        private float puckSpacing = 0.1f;
        [SerializeField]
        private Vector3 localPuckStart;

        public PuckEcosystem Ecosystem => ecosystem;
        private readonly Stack<Puck> _pucks = new Stack<Puck>();
        
        private void Start()
        {
            for (int i = 0; i < puckCount; i++)
            {
                var puck = Instantiate(puckPrefab, transform);
                puck.Pile = this;
                Add(puck);
            }
        }

        public override Puck? TopPuck => _pucks.Count == 0 ? null : _pucks.Peek();
        /// <summary>
        /// Where the next puck would sit: with spacing 0.1 and 3 pucks, 0.3 above localPuckStart.
        /// </summary>
        public override Vector3 PuckLocalPosition => localPuckStart + Vector3.up * (puckSpacing * _pucks.Count);
        public override bool IsFull => false;
        
        /// <summary>
        /// Only pucks of the prefab's kind may be dropped here.
        /// </summary>
        public override bool CanAdd(Puck puck)
        {
            return puck.Kind == puckPrefab.Kind;
        }
        
        public override void Add(Puck puck)
        {
            puck.transform.SetParent(transform);
            // The target is worked out before Push, so the first puck lands at localPuckStart and
            // each later one a spacing higher.
            puck.MoveTo(localPuckStart + Vector3.up * (puckSpacing * _pucks.Count) );
            _pucks.Push(puck);
        }
        
        public override bool TryRemove(out Puck? puck)
        {
            // Takes the topmost puck; on an empty pile it returns false and puck is null.
            return _pucks.TryPop(out puck);
        }
        
        public void Interact(bool buttonDown)
        {
            // Only the press acts; the release is ignored.
            if (!buttonDown) return;
            ecosystem.OnPuckSlotClicked(this);
        }
    }
}
