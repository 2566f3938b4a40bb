/*
 * Runs picking a puck up and setting it down. A click on a slot takes its top puck into the hand.
 * Hovering another slot that accepts it moves the puck above that slot, and clicking that slot
 * drops it there. A click on anything else, or a cube view change, sends the held puck back to its
 * pile. OnChanged fires after each pick-up, drop or return.
 */
using PritaVo.Interfaces;
using PritaVo.Player;
using Sapo.DI.Runtime.Attributes;
using UnityEngine;

namespace PritaVo.Components.Pucks
{
    public class PuckEcosystem : MonoBehaviour
    {
        [SerializeField] 
        private float puckSlotUpOffset = 1;
        
        [SInject]
        private AudioLibrary _audioLibrary;
        [SInject]
        private PlayerMouse _playerMouse;
        [SInject]
        private CubeController _cubeController;
        
        public Puck PuckInHand { get; private set; }
        
        private PuckSlot _puckSlot;

        public event System.Action? OnChanged;
        
        private void OnEnable()
        {
            _playerMouse.OnInteract += OnInteract;
            _cubeController.OnChangeView += OnChangeView;
        }

        private void OnDisable()
        {
            _playerMouse.OnInteract -= OnInteract;
            _cubeController.OnChangeView -= OnChangeView;
        }
        
        private void OnInteract(IInteractable obj)
        {
            // Slot clicks come in through OnPuckSlotClicked from the slot itself, so they are
            // skipped here; any other interaction clears the hand.
            if (obj is PuckSlot slot)
            {
                return;
            }

            OnPuckSlotClicked(null);
        }
        
        private void OnChangeView(Quaternion rotation)
        {
            OnPuckSlotClicked(null);
        }

        private void Update()
        {
            // Follows the mouse only while a puck is held: the hovered collider must carry a
            // PuckSlot that is not the current target and accepts the puck.
            if (!PuckInHand) return;
            if (!_playerMouse.IsHit) return;
            if (!_playerMouse.Hit.collider.TryGetComponent(out PuckSlot slot)) return;
            // Skipping the current target stops the puck from being re-parented and clicking again
            // every frame.
            if (_puckSlot == slot) return;
            if (!slot.CanAdd(PuckInHand)) return;
            _puckSlot = slot;
            MovePuckInHandOnSlot();
        }
        
        /// <summary>
        /// A null slot means cancel: the held puck, if any, returns to its pile and both hand and
        /// target are cleared.
        /// </summary>
        public void OnPuckSlotClicked(PuckSlot? slot)
        {
            if (slot != null)
            {
                TryStartOrStopMoving(slot);
                return;
            }
            
            if (PuckInHand != null)
            {
                PuckInHand.Pile.Add(PuckInHand);
            }
            PuckInHand = null;
            _puckSlot = null;
            OnChanged?.Invoke();
        }

        private void TryStartOrStopMoving(PuckSlot slot)
        {
            // With no target, the click is an attempt to pick up.
            if (_puckSlot == null)
            {
                TryStartMovingPuckFromSlot(slot);
                return;
            }

            // Clicking the slot the puck hovers over drops it there; clicking a different slot
            // while holding leaves the state as it is.
            if (_puckSlot == slot)
            {
                if (PuckInHand != null)
                {
                    _puckSlot.Add(PuckInHand);
                }
                PuckInHand = null;
                _puckSlot = null;
                OnChanged?.Invoke();
                _audioLibrary.puckPlaceClick.Play();
                return;
            }
        }

        private void TryStartMovingPuckFromSlot(PuckSlot slot)
        {
            // An empty slot changes nothing and raises no event.
            if (!slot.TryRemove(out var puck)) return;
            PuckInHand = puck;
            // The source slot becomes the first target, so the puck first hovers over where it
            // came from.
            _puckSlot = slot;
            OnChanged?.Invoke();
            MovePuckInHandOnSlot();
        }

        private void MovePuckInHandOnSlot()
        {
            _audioLibrary.puckClick.Play();
            // Re-parenting first makes the target local to the slot; the up offset lifts the puck
            // above the slot's next stacking spot.
            PuckInHand.transform.SetParent(_puckSlot.transform);
            PuckInHand.MoveTo(_puckSlot.PuckLocalPosition + Vector3.up * puckSlotUpOffset);
        }
    }
}
