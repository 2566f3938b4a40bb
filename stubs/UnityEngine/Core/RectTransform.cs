// Stand-in for Unity's UnityEngine.RectTransform: a UI transform, whose anchored position is its
// local position on a screen-space overlay canvas.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
