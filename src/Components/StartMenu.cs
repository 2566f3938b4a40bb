/*
 * Fades the start menu out after the first key press. Alpha drops by one per second, so a fully
 * opaque menu fades in about a second, and the object is then deactivated.
 */
using UnityEngine;

namespace PritaVo.Components
{
    public class StartMenu : MonoBehaviour
    {
        public CanvasGroup startMenu;
        
        private bool _destroy;

        private void Update()
        {
            if (Input.anyKeyDown && !_destroy)
            {
                _destroy = true;
            }

            if (_destroy)
            {
                startMenu.alpha -= Time.deltaTime;
            }

            // This check runs before any key press too, so a menu that starts at alpha 0 is hidden
            // at once.
            if (startMenu.alpha <= 0)
            {
                startMenu.gameObject.SetActive(false);
            }
        }
    }
}
