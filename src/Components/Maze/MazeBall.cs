/*
 * Moves a ball across a grid when the cube it sits on is turned. Each cube move is tested against
 * the ball's original axes to pick one of four roll directions, a raycast along that direction
 * finds the first obstacle, and the cell just before it becomes the new position. The new cell is
 * announced through OnChanged, then a coroutine eases the ball there in parent-local space. Rolls
 * along the right axis change only x; rolls along the forward axis change only y.
 */
using System;
using System.Collections;
using PritaVo.Player;
using Sapo.DI.Runtime.Attributes;
using UnityEngine;

namespace PritaVo.Components.Maze
{
    public class MazeBall : MonoBehaviour
    {
        /// <summary>
        /// Raised with the target cell as soon as a move is chosen, before the animation runs.
        /// </summary>
        public event Action<Vector2Int> OnChanged;


        /// <summary>
        /// Highest valid cell index on each axis; positions are clamped to 0..maxPosition.
        /// </summary>
        [SerializeField]
        private Vector2Int maxPosition;

        [SerializeField]
        private Vector2 cellSize;

        [SInject]
        private CubeController _cubeController;

        [SInject]
        private AudioLibrary _audio;

        /// <summary>
        /// Cell coordinates: x maps to local x and y to local z, each scaled by cellSize.
        /// </summary>
        private Vector2Int _currentPosition;

        public Vector2Int CurrentPosition => _currentPosition;

        private Vector3 _originalForward;
        private Vector3 _originalRight;
        private Vector3 _originalUp;

        private Coroutine _routine;

        private void Awake()
        {
            // Captured before any cube rotation so later rotations can be applied to these base
            // axes.
            _originalForward = transform.forward;
            _originalRight = transform.right;
            _originalUp = transform.up;

            // The ball starts inactive and listens for cube moves only while enabled.
            gameObject.SetActive(false);
        }

        private void OnEnable()
        {
            // The injected CubeController must be set before the ball is enabled, or subscribing
            // throws.
            _cubeController.OnMove += OnCubeRotated;
        }

        private void OnDisable()
        {
            _cubeController.OnMove -= OnCubeRotated;
        }

        private void OnCubeRotated(Quaternion rotation)
        {
            Vector3 forward = rotation * _originalForward;
            Vector3 right = rotation * _originalRight;

            // A dot above 0.9 means the axis is within roughly 26° of vertical; checks run in
            // order, the first match wins, and a rotation matching none leaves the ball where it
            // is.
            if (Vector3.Dot(right, Vector3.down) > 0.9f)
            {
                FallForward();
                return;
            }

            if (Vector3.Dot(right, Vector3.up) > 0.9f)
            {
                FallBack();
                return;
            }

            if (Vector3.Dot(forward, Vector3.up) > 0.9f)
            {
                FallRight();
                return;
            }

            if (Vector3.Dot(forward, Vector3.down) > 0.9f)
            {
                FallLeft();
            }
        }

        private void FallForward()
        {
            // A miss means nothing blocks the way, so the ball goes to the far edge on x.
            if (!Physics.Raycast(transform.position, transform.right, out RaycastHit hit, 100f))
            {
                _currentPosition.x = maxPosition.x;
                MoveTo();
                return;
            }

            Vector3 pos = transform.parent.worldToLocalMatrix.MultiplyPoint(hit.point);

            // Floor keeps the ball on the near side of the hit: a hit at local x 2.7 with cell
            // width 1 gives cell 2.
            _currentPosition.x = (int)Mathf.Floor(pos.x / cellSize.x);
            _currentPosition.x = Mathf.Clamp(_currentPosition.x, 0, maxPosition.x);

            MoveTo();
        }

        private void FallBack()
        {
            if (!Physics.Raycast(transform.position, -transform.right, out RaycastHit hit, 100f))
            {
                _currentPosition.x = 0;
                MoveTo();
                return;
            }

            Vector3 pos = transform.parent.worldToLocalMatrix.MultiplyPoint(hit.point);

            // Rolling toward 0, Ceil keeps the ball on its own side of the hit: a hit at local x
            // 2.3 with cell width 1 gives cell 3.
            _currentPosition.x = (int)Mathf.Ceil(pos.x / cellSize.x);
            _currentPosition.x = Mathf.Clamp(_currentPosition.x, 0, maxPosition.x);

            MoveTo();
        }

        private void FallRight()
        {
            if (!Physics.Raycast(transform.position, -transform.forward, out RaycastHit hit, 100f))
            {
                _currentPosition.y = 0;
                MoveTo();
                return;
            }

            Vector3 pos = transform.parent.worldToLocalMatrix.MultiplyPoint(hit.point);

            // Same rounding as FallBack, but on local z using cellSize.y.
            _currentPosition.y = (int)Mathf.Ceil(pos.z / cellSize.y);
            _currentPosition.y = Mathf.Clamp(_currentPosition.y, 0, maxPosition.y);

            MoveTo();
        }

        private void FallLeft()
        {
            if (!Physics.Raycast(transform.position, transform.forward, out RaycastHit hit, 100f))
            {
                _currentPosition.y = maxPosition.y;
                MoveTo();
                return;
            }

            Vector3 pos = transform.parent.worldToLocalMatrix.MultiplyPoint(hit.point);

            _currentPosition.y = (int)Mathf.Floor(pos.z / cellSize.y);
            _currentPosition.y = Mathf.Clamp(_currentPosition.y, 0, maxPosition.y);

            MoveTo();
        }

        private void MoveTo()
        {
            // Listeners learn the new cell before the ball visibly moves.
            OnChanged?.Invoke(_currentPosition);

            if (_routine != null) StopCoroutine(_routine);
            _routine = StartCoroutine(Routine_MoveTo());
        }

        private IEnumerator Routine_MoveTo()
        {
            // Component-wise product: cellSize (0.5, 0.5) and cell (3, 1) give local (1.5, y,
            // 0.5), with y kept from the current position.
            Vector2 pos = cellSize * _currentPosition;

            Vector3 position = new Vector3(pos.x, transform.localPosition.y, pos.y);

            float time = 0f;

            while (time < 1f)
            {
                // The lerp fraction grows to 1 over about half a second, then the position is
                // snapped exactly.
                time += Time.deltaTime * 2f;

                transform.localPosition = Vector3.Lerp(transform.localPosition, position, time);

                yield return null;
            }

            transform.localPosition = position;
        }
    }
}
