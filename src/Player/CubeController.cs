/*
 * Turns the object in 90-degree steps driven by six input actions, keeping the target orientation
 * as a forward vector and an up vector on the integer grid. Each handler rotates both vectors
 * about a fixed world axis and snaps them with FixVector. Rotate then plays a sound, restarts the
 * animation coroutine and arms a cooldown that Update counts down. Handlers return early while
 * input is frozen or the cooldown is positive. Up, down, left and right raise OnChangeView, which
 * Awake forwards to OnMove, so those four raise both events. The two roll actions raise only
 * OnMove.
 */
using System;
using System.Collections;
using PritaVo.Interfaces;
using PritaVo.Components;
using PritaVo.Components.Displays;
using Sapo.DI.Runtime.Attributes;
using UnityEngine;
using UnityEngine.InputSystem;

namespace PritaVo.Player
{
    [SRegister]
    public class CubeController : MonoBehaviour
    {
        [SerializeField]
        private InputActionReference rotateUpAction;
        [SerializeField]
        private InputActionReference rotateDownAction;
        [SerializeField]
        private InputActionReference rotateRightAction;
        [SerializeField]
        private InputActionReference rotateLeftAction;
        [SerializeField]
        private InputActionReference rotateClockwiseAction;
        [SerializeField]
        private InputActionReference rotateCounterClockwiseAction;
        [SerializeField]
        private float timeout = 0.2f;
        public AudioSource audioSource;

        /// <summary>
        /// These two vectors define the target rotation through Quaternion.LookRotation. They are
        /// kept as integer vectors so that repeated quarter turns do not accumulate float error.
        /// </summary>
        private Vector3Int _forward;
        private Vector3Int _upwards;
        private Coroutine _routine;
        /// <summary>
        /// Seconds left before another input rotation is accepted. Update lowers it every frame and
        /// Rotate resets it to timeout, so with timeout 0.2, presses are ignored for about 0.2
        /// seconds.
        /// </summary>
        private float _currentTimeout;
        private bool _inputFrozen;

        public event Action<Quaternion> OnMove;
        public event Action<Quaternion> OnChangeView;

        /// <summary>
        /// Rounds each component so that a quarter turn's float result snaps back to the grid.
        /// Rotating (0,0,1) by 90 degrees about the x axis yields about (0,-1,0) with tiny
        /// residues, which become exactly (0,-1,0).
        /// </summary>
        private Vector3Int FixVector(Vector3 vector)
        {
            return new Vector3Int(
                Mathf.RoundToInt(vector.x),
                Mathf.RoundToInt(vector.y),
                Mathf.RoundToInt(vector.z)
            );
        }

        private void Awake()
        {
            // Routes every OnChangeView raise through OnMove as well, so OnMove listeners hear all
            // six input rotations.
            OnChangeView += InvokeOnMove;

            _forward = Vector3Int.forward;
            _upwards = Vector3Int.up;
        }

        private void InvokeOnMove(Quaternion obj)
        {
            OnMove?.Invoke(obj);
        }

        private void OnEnable()
        {
            rotateUpAction.action.performed += OnRotateUp;
            rotateDownAction.action.performed += OnRotateDown;
            rotateRightAction.action.performed += OnRotateRight;
            rotateLeftAction.action.performed += OnRotateLeft;
            rotateClockwiseAction.action.performed += OnRotateClockwise;
            rotateCounterClockwiseAction.action.performed += OnRotateCounterClockwise;
        }

        private void OnDisable()
        {
            rotateUpAction.action.performed -= OnRotateUp;
            rotateDownAction.action.performed -= OnRotateDown;
            rotateRightAction.action.performed -= OnRotateRight;
            rotateLeftAction.action.performed -= OnRotateLeft;
            rotateClockwiseAction.action.performed -= OnRotateClockwise;
            rotateCounterClockwiseAction.action.performed -= OnRotateCounterClockwise;
        }

        public void FreezeInput()
        {
            _inputFrozen = true;
        }

        /// <summary>
        /// Sets the target directly and animates to it. It skips the frozen-input and cooldown
        /// checks and raises neither event, but it still arms the cooldown.
        /// </summary>
        public void Rotate(Vector3Int forward, Vector3Int upwards)
        {
            _forward = FixVector(forward);
            _upwards = FixVector(upwards);

            Rotate();
        }

        private void OnRotateUp(InputAction.CallbackContext context)
        {
            // Frozen input is checked before the cooldown. FreezeInput sets the flag, and nothing
            // in this class clears it.
            if(_inputFrozen) return;
            if (_currentTimeout > 0)
            {
                return;
            }

            // Both vectors turn by the same quarter turn, so they stay perpendicular. Starting
            // from the defaults, forward becomes (0,-1,0) and up becomes (0,0,1).
            _forward = FixVector(Quaternion.AngleAxis(90f, Vector3.right) * _forward);
            _upwards = FixVector(Quaternion.AngleAxis(90f, Vector3.right) * _upwards);

            Rotate();
            
            // The event carries the new target rotation and is raised right after the animation
            // starts, not when it ends.
            OnChangeView?.Invoke(Quaternion.LookRotation(_forward, _upwards));
        }

        private void OnRotateDown(InputAction.CallbackContext context)
        {
            if(_inputFrozen) return;
            if (_currentTimeout > 0)
            {
                return;
            }

            _forward = FixVector(Quaternion.AngleAxis(90f, Vector3.left) * _forward);
            _upwards = FixVector(Quaternion.AngleAxis(90f, Vector3.left) * _upwards);

            Rotate();  
            
            OnChangeView?.Invoke(Quaternion.LookRotation(_forward, _upwards));
        }
        
        private void OnRotateRight(InputAction.CallbackContext context)
        {
            if(_inputFrozen) return;
            if (_currentTimeout > 0)
            {
                return;
            }

            _forward = FixVector(Quaternion.AngleAxis(90f, Vector3.down) * _forward);
            _upwards = FixVector(Quaternion.AngleAxis(90f, Vector3.down) * _upwards);

            Rotate();
            
            OnChangeView?.Invoke(Quaternion.LookRotation(_forward, _upwards));
        }

        private void OnRotateLeft(InputAction.CallbackContext context)
        {
            if(_inputFrozen) return;
            if (_currentTimeout > 0)
            {
                return;
            }

            _forward = FixVector(Quaternion.AngleAxis(90f, Vector3.up) * _forward);
            _upwards = FixVector(Quaternion.AngleAxis(90f, Vector3.up) * _upwards);

            Rotate();
            
            OnChangeView?.Invoke(Quaternion.LookRotation(_forward, _upwards));
        }

        private void OnRotateClockwise(InputAction.CallbackContext context)
        {
            if(_inputFrozen) return;
            if (_currentTimeout > 0)
            {
                return;
            }
            
            _forward = FixVector(Quaternion.AngleAxis(90f, Vector3.forward) * _forward);
            _upwards = FixVector(Quaternion.AngleAxis(90f, Vector3.forward) * _upwards);

            Rotate();
            
            OnMove?.Invoke(Quaternion.LookRotation(_forward, _upwards));
        }
        
        private void OnRotateCounterClockwise(InputAction.CallbackContext context)
        {
            if(_inputFrozen) return;
            if (_currentTimeout > 0)
            {
                return;
            }
            
            _forward = FixVector(Quaternion.AngleAxis(90f, Vector3.back) * _forward);
            _upwards = FixVector(Quaternion.AngleAxis(90f, Vector3.back) * _upwards);

            Rotate();
            
            OnMove?.Invoke(Quaternion.LookRotation(_forward, _upwards));
        }

        private void Rotate()
        {
            audioSource.Play();
            
            if (_routine != null)
            {
                // Stopping the running animation keeps two coroutines from writing the rotation at
                // once. The new one starts from wherever the cube currently is.
                StopCoroutine(_routine);
            }

            _routine = StartCoroutine(Routine_Rotate());

            _currentTimeout = timeout;
        }

        private IEnumerator Routine_Rotate()
        {
            var rotation = Quaternion.LookRotation(_forward, _upwards);
            float time = 0f;
            
            // time grows by half the frame time, so the loop runs about 4 seconds. Slerp clamps t
            // at 1, so from about 2 seconds on, each frame lands on the target.
            while (time < 2f)
            {
                time += Time.deltaTime * 0.5f;
                // Slerping from the current rotation rather than from a fixed start makes the
                // motion ease out, because each frame covers a fraction time of the remaining
                // angle.
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, time);
                
                yield return null;
            }
            
            // Assigns the exact target so the final orientation carries no leftover interpolation
            // error.
            transform.rotation = rotation;

            _routine = null;
        }

        private void Update()
        {
            _currentTimeout -= Time.deltaTime;
        }
    }
}
