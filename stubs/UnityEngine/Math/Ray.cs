// Stand-in for Unity's UnityEngine.Ray: a half-line with a unit direction.
namespace UnityEngine
{
    public struct Ray
    {
        private Vector3 _direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            _direction = direction.normalized;
        }

        public Vector3 origin { get; }

        /// <summary>Always unit length.</summary>
        public Vector3 direction => _direction;
    }
}
