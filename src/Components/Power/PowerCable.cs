/*
 * Lets the player drag a cable plug with the mouse and plug it into a free PowerSocket, which then
 * carries this cable's source signal. Interact toggles dragging; while dragging, Update follows
 * the mouse hit, or snaps to a hovered free socket, and redraws the cable. On release the plug
 * either eases into the remembered socket or eases back to its starting pose and hides the cable.
 * Clicking another interactable or changing the cube view also ends a drag, and a view change
 * always sends the plug home.
 */
using System.Collections;
using PritaVo.Common;
using PritaVo.Interfaces;
using PritaVo.Logic.Binary;
using PritaVo.Player;
using Sapo.DI.Runtime.Attributes;
using UnityEngine;
using UnityEngine.Serialization;

namespace PritaVo.Components.Power
{
    [RequireComponent(typeof(CableRenderer))]
    public class PowerCable : MonoBehaviour, IInteractable
    {
        [SerializeField]
        private Signal<bool> source;

        /// <summary>
        /// Local rotation the plug takes while dragged and keeps while it sits in a socket.
        /// </summary>
        [SerializeField]
        private Vector3 connectedEuler;

        /// <summary>
        /// Distance the dragged plug is pulled back from the surface under the mouse, along its
        /// negative up axis.
        /// </summary>
        [SerializeField]
        private float hoverOffset;

        /// <summary>
        /// This and headCableControlOffset set where the cable meets the plug and where its last
        /// control point sits, both measured back along the plug's up axis.
        /// </summary>
        [SerializeField]
        private float headCableOffset = 0.5f;

        [SerializeField]
        private float headCableControlOffset = 1f;

        [SerializeField]
        private AudioSource cordPull;

        [SerializeField]
        private AudioSource cordPlugIn;

        /// <summary>
        /// Cable start and first control point, as offsets from the plug's original local position
        /// in parent space.
        /// </summary>
        [FormerlySerializedAs("cableStart")]
        [SerializeField]
        private Vector3 cableStartOffset;
        [FormerlySerializedAs("cableStartControl")]
        [SerializeField]
        private Vector3 cableStartControlOffset;

        [SInject]
        private PlayerMouse _playerMouse;

        [SInject]
        private CubeController _cubeController;

        private Collider _collider;
        private CableRenderer _cableRenderer;

        /// <summary>
        /// Resting pose captured in Awake; ResetCable returns the plug here.
        /// </summary>
        private Vector3 _localOriginalPosition;
        private Quaternion _localOriginalRotation;

        /// <summary>
        /// Recomputed on each read so it follows the parent if the parent has moved since Awake.
        /// </summary>
        private Vector3 OriginalPosition => transform.parent.localToWorldMatrix.MultiplyPoint(_localOriginalPosition);

        /// <summary>
        /// The socket under the mouse during a drag, or the socket the plug sits in after release.
        /// </summary>
        private PowerSocket _socket;
        private Coroutine _routine;
        private bool _isDragging;
        private Vector3 _targetWorldPosition;

        private void Awake()
        {
            _localOriginalPosition = transform.localPosition;
            _localOriginalRotation = transform.localRotation;

            _collider = GetComponent<Collider>();
            _cableRenderer = GetComponent<CableRenderer>();
        }

        private void OnEnable()
        {
            _playerMouse.OnInteract += OnSomeInteract;

            _cubeController.OnChangeView += OnChangeView;
        }

        private void OnDisable()
        {
            _playerMouse.OnInteract -= OnSomeInteract;

            _cubeController.OnChangeView -= OnChangeView;
        }

        /// <summary>
        /// A click on this cable itself is ignored here, so only clicks elsewhere end the drag.
        /// </summary>
        private void OnSomeInteract(IInteractable obj)
        {
            if (!_isDragging) return;
            if (obj == (IInteractable)this) return;

            _isDragging = false;
            OnDragEnd();
        }

        private void OnChangeView(Quaternion rotation)
        {
            if (!_isDragging) return;

            // Clearing the socket first makes OnDragEnd send the plug home instead of plugging it
            // in.
            _socket = null;

            _isDragging = false;
            OnDragEnd();
        }

        public void Interact(bool buttonDown)
        {
            // Only button-down counts, so each press toggles dragging and the release is ignored.
            if (!buttonDown) return;

            _isDragging = !_isDragging;

            if (_isDragging)
            {
                OnDragStart();
                return;
            }

            OnDragEnd();
        }

        public void OnDragStart()
        {
            // A plug still sliding into a socket stops there, so only the mouse moves it.
            if (_routine != null) StopCoroutine(_routine);

            // Unplugs only when the socket still holds this cable's source, leaving another
            // cable's connection alone.
            if (_socket && _socket.Connector == source)
            {
                _socket.Connector = null;
                _socket = null;
            }

            // The collider stays off until the plug settles: OnDragEnd with a socket, or the end
            // of either routine, turns it back on.
            _collider.enabled = false;

            _isDragging = true;

            transform.localEulerAngles = connectedEuler;

            cordPull.Play();
        }

        public void OnDragEnd()
        {
            _isDragging = false;

            if (_socket)
            {
                _collider.enabled = true;

                // Connecting before the plug arrives makes the socket's output update at once.
                _socket.Connector = source;

                // Routine_MoveTo works in parent-local space, so the socket's world position is
                // converted first.
                MoveCableTo(transform.parent.worldToLocalMatrix.MultiplyPoint(_socket.SocketPosition));

                cordPlugIn.Play();
            }
            else ResetCable();
        }

        /// <summary>
        /// Places the plug at target, then spans the cable from the fixed start near the resting
        /// pose to a point behind the plug.
        /// </summary>
        private void DrawCable(Vector3 target)
        {
            transform.position = target;

            Vector3 from = transform.parent.localToWorldMatrix.MultiplyPoint(cableStartOffset + _localOriginalPosition);
            Vector3 startControl = transform.parent.localToWorldMatrix.MultiplyPoint(cableStartControlOffset + _localOriginalPosition);

            // With headCableOffset 0.5 the cable ends half a unit behind the plug along its up
            // axis, and the last control point sits 1 unit behind by default.
            Vector3 to = target - transform.up * headCableOffset;
            Vector3 endControl = target - transform.up * headCableControlOffset;

            _cableRenderer.SetPoints(from, to, startControl, endControl);
        }

        private void Update()
        {
            if (!_isDragging) return;

            RefreshTargetPosition();

            // Moves a fixed fraction of the remaining gap each frame, about a sixth at 60 fps,
            // which smooths the follow.
            Vector3 currentPos = Vector3.Lerp(transform.position, _targetWorldPosition, Time.deltaTime * 10f);
            DrawCable(currentPos);
        }

        private void RefreshTargetPosition()
        {
            // Cleared every frame, so only a socket under the mouse at release time is used.
            _socket = null;

            // A miss keeps the last target; a hit moves it off the surface by hoverOffset.
            if (!_playerMouse.IsHit) return;
            _targetWorldPosition = _playerMouse.Hit.point - transform.up * hoverOffset;

            if (!_playerMouse.Hit.collider.TryGetComponent(out PowerSocket socket)) return;
            // An occupied socket is treated like any other surface.
            if (socket.IsConnected) return;

            _socket = socket;
            _targetWorldPosition = socket.SocketHoverPosition;
        }

        private void MoveCableTo(Vector3 localTarget)
        {
            if (_routine != null) StopCoroutine(_routine);
            _routine = StartCoroutine(Routine_MoveTo(localTarget));
        }

        private void ResetCable()
        {
            if (_routine != null) StopCoroutine(_routine);
            _routine = StartCoroutine(Routine_ResetCable());
        }

        private IEnumerator Routine_MoveTo(Vector3 localTarget)
        {
            float time = 0f;

            // Stops within 0.1 units (squared distance 0.01); the lerp fraction reaches 1 after
            // about a second, which lands on the target and ends the loop.
            while (Vector3.SqrMagnitude(transform.localPosition - localTarget) > 0.01f)
            {
                time += Time.deltaTime;

                Vector3 target = Vector3.Lerp(transform.localPosition, localTarget, time);
                DrawCable(transform.parent.localToWorldMatrix.MultiplyPoint(target));

                yield return null;
            }

            // Snaps exactly onto the target before re-enabling the collider.
            transform.localPosition = localTarget;

            _collider.enabled = true;
        }

        private IEnumerator Routine_ResetCable()
        {
            float time = 0f;

            while (Vector3.SqrMagnitude(transform.localPosition - _localOriginalPosition) > 0.01f)
            {
                time += Time.deltaTime;

                // Rotation eases back together with position; both are snapped at the end because
                // rotation may still be off when the position check passes.
                transform.localRotation = Quaternion.Slerp(transform.localRotation, _localOriginalRotation, time);
                Vector3 target = Vector3.Lerp(transform.position, OriginalPosition, time);
                DrawCable(target);

                yield return null;
            }

            transform.localPosition = _localOriginalPosition;
            transform.localRotation = _localOriginalRotation;

            _collider.enabled = true;

            // Once home, the cable segments go back to the pool.
            _cableRenderer.Hide();
        }
    }
}
