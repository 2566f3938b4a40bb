/*
 * Raises or lowers a cell's block to close or open it, animating the block with a coroutine while
 * the box collider's center moves at once. Awake records the block's resting position, and Start
 * applies the serialized closed flag.
 */
using System.Collections;
using UnityEngine;

namespace PritaVo.Components.Maze
{
    public class MazeCell : MonoBehaviour
    {
        [SerializeField]
        private Vector2Int position;

        [SerializeField]
        private float cellBlockCloseOffset = 1f;

        [SerializeField]
        private Transform cellBlock;

        [SerializeField]
        private bool isClosed;

        public Vector2Int Position => position;
        public bool IsClosed => isClosed;

        private BoxCollider _collider;
        private Vector3 _cellInitialPosition;

        private Coroutine _routine;

        private void Awake()
        {
            // A BoxCollider is required on this object; Routine_MoveCell writes to it.
            _collider = GetComponent<BoxCollider>();

            // Falls back to the first child; a cell with no children and no block set throws here.
            if (cellBlock == null)
            {
                cellBlock = transform.GetChild(0).transform;
            }

            // Both the open and the closed position are measured from this resting position.
            _cellInitialPosition = cellBlock.localPosition;
        }

        private void Start()
        {
            if (isClosed)
            {
                CloseCell();
                return;
            }

            OpenCell();
        }

        public void CloseCell()
        {
            // Closed means raised by cellBlockCloseOffset, 1 unit above the resting height by
            // default.
            MoveCell(_cellInitialPosition + Vector3.up * cellBlockCloseOffset);
            isClosed = true;
        }

        public void OpenCell()
        {
            MoveCell(_cellInitialPosition);
            isClosed = false;
        }

        private void MoveCell(Vector3 pos)
        {
            // Stopping the running move lets a new open or close take over from wherever the block
            // currently is.
            if (_routine != null) StopCoroutine(_routine);
            _routine = StartCoroutine(Routine_MoveCell(pos));
        }

        private IEnumerator Routine_MoveCell(Vector3 pos)
        {
            // The collider jumps to the target immediately while the block eases there over about
            // half a second.
            _collider.center = pos;

            float time = 0f;

            while (time < 1f)
            {
                time += Time.deltaTime * 2f;

                cellBlock.localPosition = Vector3.Lerp(cellBlock.localPosition, pos, time);

                yield return null;
            }

            cellBlock.localPosition = pos;
        }
    }
}
