// Stand-in for Unity's UnityEngine.Collider: a shape that ray casts can hit while enabled.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }
}
