// Stand-in's own record of a scene behind Unity's Scene handle.
namespace UnityEngine
{
    internal sealed class SceneData
    {
        internal int BuildIndex;
        internal bool Loaded;
        internal bool Woken;
    }
}
