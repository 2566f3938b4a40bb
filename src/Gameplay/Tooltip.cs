/*
 * Holds the hint text that HintTooltipEngine shows while the mouse is over this object's collider.
 */
using UnityEngine;

namespace PritaVo.Gameplay
{
    public class Tooltip : MonoBehaviour
    {
        [SerializeField][TextArea(3,6)]
        private string text;

        public string Text => text;
    }
}
