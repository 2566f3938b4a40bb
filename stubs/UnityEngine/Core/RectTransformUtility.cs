// Stand-in for Unity's UnityEngine.RectTransformUtility, for a screen-space overlay canvas: with
// no camera, screen pixels are the canvas's units.
namespace UnityEngine
{
    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam,
            out Vector2 localPoint)
        {
            localPoint = rect.worldToLocalMatrix.MultiplyPoint3x4(new Vector3(screenPoint.x, screenPoint.y, 0f));
            return true;
        }
    }
}
