/*
 * Each frame shows the tooltip panel with the text of the Tooltip under the mouse. It hides the
 * panel when the mouse ray hits nothing or hits a collider without a Tooltip.
 */
using PritaVo.Components;
using PritaVo.Player;
using Sapo.DI.Runtime.Attributes;
using UnityEngine;

namespace PritaVo.Gameplay
{
    public class HintTooltipEngine : MonoBehaviour
    {
        [SInject]
        private PlayerMouse _playerMouse;
        
        public TooltipUI tipText;
        
        private void Update()
        {
            if (!_playerMouse.IsHit)
            {
                tipText.gameObject.SetActive(false);
                return;
            }

            // TryGetComponent looks only on the hit collider's own object.
            if (!_playerMouse.Hit.collider.TryGetComponent<Tooltip>(out var tooltip))
            {
                tipText.gameObject.SetActive(false);
                return;
            }
            
            tipText.gameObject.SetActive(true);
            Debug.Log(tooltip.Text);
            tipText.text.text = tooltip.Text;
        }
    }
}
