/*
 * Opens or closes one maze cell chosen from game inputs: the clock's hour picks the column and the
 * first true of five boolean signals picks the row. The set button closes that cell and the reset
 * button opens it; input that maps outside the grid does nothing.
 */
using PritaVo.Logic.Binary;
using UnityEngine;

namespace PritaVo.Components.Maze
{
    public class WallSelector : MonoBehaviour
    {
        [SerializeField]
        private MazeCell[] cells;

        [SerializeField]
        private Vector2Int size;

        [SerializeField]
        private Clock clock;

        [SerializeField]
        private Signal<bool> aSignal;

        [SerializeField]
        private Signal<bool> bSignal;

        [SerializeField]
        private Signal<bool> cSignal;

        [SerializeField]
        private Signal<bool> dSignal;

        [SerializeField]
        private Signal<bool> eSignal;

        [SerializeField]
        private ButtonInteractable setButton;

        [SerializeField]
        private ButtonInteractable resetButton;

        [SerializeField]
        private MazeBall ball;

        private void OnEnable()
        {
            setButton.OnPressed += SetWall;
            resetButton.OnPressed += ResetWall;
        }

        private void OnDisable()
        {
            setButton.OnPressed -= SetWall;
            resetButton.OnPressed -= ResetWall;
        }

        private int GetY()
        {
            // Signals are checked a to e, so when several are true the lowest row wins; none true
            // gives -1.
            if (aSignal.Value) return 0;
            if (bSignal.Value) return 1;
            if (cSignal.Value) return 2;
            if (dSignal.Value) return 3;
            if (eSignal.Value) return 4;

            return -1;
        }

        private int GetX()
        {
            int hours = clock.Time.Hours;

            // Only hours 1 to 5 map to columns, as 0 to 4.
            if (hours < 1 || hours > 5) return -1;

            return hours - 1;
        }

        private void SetWall()
        {
            int x = GetX();
            int y = GetY();

            if (x == -1 || y == -1) return;

            // Row-major index: hour 3 with signal c gives x 2 and y 2, and with size.x 5 the index
            // is 12.
            int index = y * size.x + x;

            // Skips any index that falls outside the cells array for the configured size.
            if (index < 0 || index >= cells.Length) return;

            cells[index].CloseCell();
        }

        private void ResetWall()
        {
            int x = GetX();
            int y = GetY();

            if (x == -1 || y == -1) return;

            int index = y * size.x + x;

            if (index < 0 || index >= cells.Length) return;

            cells[index].OpenCell();
        }
    }
}
