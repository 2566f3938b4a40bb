/*
 * Empties a puck table when a cube roll turns this object's starting up direction nearly straight
 * down. Each slot's puck goes back to its own pile. It follows CubeController.OnMove only while
 * enabled.
 */
using PritaVo.Player;
using Sapo.DI.Runtime.Attributes;
using UnityEngine;

namespace PritaVo.Components.Pucks
{
    public class CubeTableResetOnRotation : MonoBehaviour
    {
        [SerializeField]
        private PuckTable table;

        [SInject]
        private CubeController _cubeController;
        
        private Vector3 _originalUp;

        private void Awake()
        {
            // Captured in world space once, so each roll is measured against the starting
            // orientation.
            _originalUp = transform.up;
        }

        private void OnEnable()
        {
            _cubeController.OnMove += OnCubeRotated;
        }

        private void OnDisable()
        {
            _cubeController.OnMove -= OnCubeRotated;
        }

        private void OnCubeRotated(Quaternion rotation)
        {
            // Two unit vectors with a dot of 0.9 or more are within about 26 degrees of each
            // other.
            var dot = Vector3.Dot(rotation * _originalUp, Vector3.down);
            if (dot < 0.9f) return;
            foreach (var slot in table.Slots)
            {
                if (slot.TryRemove(out var puck))
                {
                    puck.Pile.Add(puck);
                }
            }
            // Clears the hand and raises the ecosystem's change, so the puck signals see the emptied
            // table after a roll too.
            table.Ecosystem.OnPuckSlotClicked(null);
        }
    }
}
