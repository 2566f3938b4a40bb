/*
 * Keeps a tooltip panel under the mouse each frame. The screen position is converted into the
 * parent rect's local space; the null camera is the form used for a screen-space overlay canvas.
 */
using TMPro;
using UnityEngine;

namespace PritaVo.Components
{
    public class TooltipUI : MonoBehaviour
    {
        private RectTransform _rectTransform;
        
        public TMP_Text text;
        
        private void Start()
        {
            _rectTransform = GetComponent<RectTransform>();
        }

        private void Update()
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent as RectTransform, Input.mousePosition, null, out var pos);
            _rectTransform.anchoredPosition = pos;
        }
    }
}
