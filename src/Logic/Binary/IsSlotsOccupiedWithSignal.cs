/*
 * Outputs true only when every configured slot matches its expected kind, and re-evaluates on each
 * ecosystem change. Each entry names a slot and a kind, and a kind of -1 stands for an empty slot.
 * An empty array yields true, and the first mismatch sets false.
 */
using System;
using PritaVo.Components.Pucks;
using UnityEngine;

namespace PritaVo.Logic.Binary
{
    public class IsSlotsOccupiedWithSignal : BinarySignal
    {
        [SerializeField]
        private PuckEcosystem ecosystem;
        
        [SerializeField]
        private Slot[] slots;
        
        [Serializable]
        private struct Slot
        {
            [SerializeField]
            public PuckSlot slot;
            [SerializeField]
            public int kind;

            /// <summary>
            /// An empty slot matches only kind -1. A filled slot matches when its top puck's kind
            /// equals kind, so an entry with -1 fails for a filled slot unless the puck itself has
            /// kind -1.
            /// </summary>
            public bool IsTrue()
            {
                if (slot.TopPuck == null)
                {
                    return kind == -1;
                }

                return slot.TopPuck.Kind == kind;
            }
        }
        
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
            foreach (var slot in slots)
            {
                if (!slot.IsTrue())
                {
                    Set(false);
                    return;
                }
            }
            
            Set(true);
        }
    }
}
