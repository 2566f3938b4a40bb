// Stand-in for Unity's UnityEngine.CanvasGroup: the alpha of a UI group.
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }
}
