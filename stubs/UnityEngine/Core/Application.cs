// Stand-in for Unity's UnityEngine.Application: the settings the scripts give the player.
namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
    }
}
