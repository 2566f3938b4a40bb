// Stand-in for Unity's UnityEngine.Time: game time, advanced by the host's frame step.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }
}
