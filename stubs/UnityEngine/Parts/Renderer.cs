// Stand-in for Unity's UnityEngine.Renderer: keeps the material assigned and gives it back, as
// nothing is drawn; sharedMaterial gives back the same one.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material material { get; set; }
        public Material sharedMaterial => material;
    }
}
