/*
 * Serialized ecosystem, slot array and grid size, exposed as read-only properties; Slots returns
 * the array itself, so callers can replace its elements.
 */
using UnityEngine;

namespace PritaVo.Components.Pucks
{
    public class PuckTable : MonoBehaviour
    {
        [SerializeField]
        private PuckEcosystem ecosystem;

        [SerializeField]
        private PuckSlot[] slots;

        [SerializeField]
        private Vector2Int size;


        public PuckEcosystem Ecosystem => ecosystem;
        public PuckSlot[] Slots => slots;
        public Vector2Int Size => size;
    }
}
