/*
 * Abstract place for pucks: reports the top puck, its local position and fullness, and decides
 * whether a puck can be added or removed.
 */
using UnityEngine;

namespace PritaVo.Components.Pucks
{
    public abstract class PuckSlot : MonoBehaviour
    {
        public abstract Puck TopPuck { get; }
        public abstract Vector3 PuckLocalPosition { get; }
        public abstract bool IsFull { get; }

        public abstract bool CanAdd(Puck puck);
        public abstract void Add(Puck puck);
        public abstract bool TryRemove(out Puck puck);
    }
}
