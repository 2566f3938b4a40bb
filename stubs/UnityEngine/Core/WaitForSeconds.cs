// Stand-in for Unity's UnityEngine.WaitForSeconds: a coroutine waits that much game time.
namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }
}
