// Stand-in for Unity's UnityEngine.Ray: a half-line with a unit direction.
namespace UnityEngine
{
    public struct Ray
    {
        private Vector3 unitDirection;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            unitDirection = direction.normalized;
        }

        public Vector3 origin { get; set; }

        /// <summary>Always unit length (normalized on assignment).</summary>
        public Vector3 direction
        {
            get => unitDirection;
            set => unitDirection = value.normalized;
        }

        public Vector3 GetPoint(float distance) => origin + unitDirection * distance;
    }
}
