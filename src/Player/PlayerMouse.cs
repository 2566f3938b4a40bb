/*
 * Casts a ray from the mouse pointer through the camera every frame and exposes the latest hit.
 * Left-button presses on objects that have an IInteractable component become press and release
 * calls. A press that hits something raises OnInteract with the component found, which is null
 * when the hit collider has none.
 */
using System;
using PritaVo.Components;
using PritaVo.Interfaces;
using Sapo.DI.Runtime.Attributes;
using UnityEngine;

namespace PritaVo.Player
{
    [SRegister(typeof(PlayerMouse))]
    [RequireComponent(typeof(Camera))]
    public class PlayerMouse : MonoBehaviour
    {
        [CInject]
        private Camera _camera;

        private RaycastHit _hit;
        private IInteractable _clickedInteractable;

        public RaycastHit Hit => _hit;
        public bool IsHit { get; private set; }

        public event Action<IInteractable> OnInteract;

        private void HitWorld()
        {
            var ray = _camera.ScreenPointToRay(Input.mousePosition);
            IsHit = Physics.Raycast(ray, out _hit);
        }
        
        private void Update()
        {
            // The raycast runs before the button checks, so a press uses this frame's pointer
            // position.
            HitWorld();

            if (Input.GetMouseButtonDown(0))
            {
                OnButtonDown();
            }

            if (Input.GetMouseButtonUp(0))
            {
                // The release goes to the pressed object even if the pointer has moved off it. The
                // reference is then cleared, so the next release does nothing.
                _clickedInteractable?.Interact(false);
                _clickedInteractable = null;
            }
        }

        private void OnButtonDown()
        {
            if(!IsHit) return;
            
            _clickedInteractable = _hit.collider.GetComponent<IInteractable>();
            _clickedInteractable?.Interact(true);
            
            OnInteract?.Invoke(_clickedInteractable);
        }
    }
}
