// Stand-in for Unity's UnityEngine.Camera: a perspective camera over the host's screen, for rays
// under the mouse and for putting the mouse on a point.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        private float TanHalfHeight => Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        private static float Aspect => (float)Host.ScreenWidth / Host.ScreenHeight;

        public Ray ScreenPointToRay(Vector3 pos)
        {
            var x = (pos.x / Host.ScreenWidth * 2f - 1f) * TanHalfHeight * Aspect;
            var y = (pos.y / Host.ScreenHeight * 2f - 1f) * TanHalfHeight;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            var x = local.x / (local.z * TanHalfHeight * Aspect);
            var y = local.y / (local.z * TanHalfHeight);
            return new Vector3((x + 1f) * 0.5f * Host.ScreenWidth, (y + 1f) * 0.5f * Host.ScreenHeight, local.z);
        }
    }
}
