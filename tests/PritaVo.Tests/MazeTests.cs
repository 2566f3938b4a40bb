/*
 * Builds a 5×5 maze on the cube's top with an optional wall cell, a ball, a signal for one cell,
 * set and reset buttons, and a WallSelector driven by the clock hour and five row signals. Tests
 * check which cell the set button closes, that cube turns roll the ball to a wall or the edge, and
 * that reset reopens every cell.
 */
using System.Linq;
using PritaVo.Components;
using PritaVo.Components.Maze;
using PritaVo.Logic.Binary;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace PritaVo.Tests
{
    public class MazeTests
    {
        /// <summary>
        /// Its index, -1 · 5 + -1 = -6, matches no cell, so no cell starts closed.
        /// </summary>
        private static readonly Vector2Int NoWall = new(-1, -1);

        /// <summary>
        /// These are set anew by each Build call and read by the tests and by Closed.
        /// </summary>
        private MazeCell[] _cells;
        private MazeBall _ball;
        private IsBallAtPositionSignal _atCell;
        private ButtonInteractable _set, _reset;

        /// <summary>
        /// A 5x5 maze on the cube's top, cell (x, y) at local (x, 0, y), all open but wall; the ball
        /// rolls at the height of a closed cell's block. Rows holds the row signals a to e as 0/1.
        /// </summary>
        private Rig Build(int hour, string rows, Vector2Int ball, Vector2Int wall)
        {
            var rig = Rig.Load(r =>
            {
                var clock = r.Clock(hour);
                var root = r.Make("Maze", new Vector3(-2f, 2f, 0f), null, typeof(Components.Maze.Maze)).transform;
                _cells = Enumerable.Range(0, 25).Select(i =>
                {
                    // Cell i sits at (i % 5, 0, i / 5), so cell 7 is at (2, 0, 1).
                    var cell = r.Make("Cell", new Vector3(i % 5, 0f, i / 5), root, typeof(BoxCollider), typeof(MazeCell));
                    r.Make("Block", Vector3.zero, cell.transform);
                    return Host.Set(cell.GetComponent<MazeCell>(),
                        new { position = new Vector2Int(i % 5, i / 5), isClosed = i == wall.y * 5 + wall.x });
                }).ToArray();
                Host.Set(root.GetComponent<Components.Maze.Maze>(), new { cells = _cells, cellSize = Vector2.one });
                _ball = Host.Set(r.Make("Ball", new Vector3(ball.x, 1f, ball.y), root, typeof(MazeBall)).GetComponent<MazeBall>(),
                    new { maxPosition = new Vector2Int(4, 4), cellSize = Vector2.one });
                _atCell = r.Add<IsBallAtPositionSignal>(new { ball = _ball, position = new Vector2Int(1, 0) });
                // Each row character becomes a signal that is true for '1'; characters 0 to 4 feed
                // signals a to e.
                var signals = rows.Select(c => r.Add<ConstantBinarySignal>(new { value = c == '1' })).ToArray();
                _set = r.Button(0.3f);
                _reset = r.Button(-0.3f);
                r.Add<WallSelector>(new
                {
                    cells = _cells, size = new Vector2Int(5, 5), clock, ball = _ball, setButton = _set, resetButton = _reset,
                    aSignal = signals[0], bSignal = signals[1], cSignal = signals[2], dSignal = signals[3], eSignal = signals[4]
                });
            });
            // As the EnableGameObject a HiddenComponent enables would.
            _ball.gameObject.SetActive(true);
            return rig;
        }

        private int[] Closed()
        {
            // Returns the indices of closed cells, numbered y · 5 + x.
            return Enumerable.Range(0, _cells.Length).Where(i => _cells[i].IsClosed).ToArray();
        }

        [Fact]
        public void Maze()
        {
            var rig = Build(3, "10000", Vector2Int.zero, NoWall);
            rig.Click(_set.transform.position);
            // Hour 3 with row a true closes cell 2, which is at (2, 0).
            Assert.Equal(new[] { 2 }, Closed());

            Host.Perform(rig.CounterClockwise);
            Host.Run(2.5f);
            // CounterClockwise rolls the ball along +x from (0, 0) until the closed cell at (2, 0)
            // stops it at (1, 0).
            Assert.Equal(new Vector2Int(1, 0), _ball.CurrentPosition);
            Rig.Near(new Vector3(1f, 1f, 0f), _ball.transform.localPosition);
            Assert.True(_atCell.Value);

            Host.Perform(rig.Up);
            Host.Run(2.5f);
            // Up rolls the ball along +y to the edge at y = 4.
            Assert.Equal(new Vector2Int(1, 4), _ball.CurrentPosition);
            Assert.False(_atCell.Value);
        }

        [Theory]
        [InlineData("CounterClockwise", 0, 0, 3, 0, 2, 0)]
        [InlineData("CounterClockwise", 0, 0, -1, -1, 4, 0)]
        [InlineData("Clockwise", 4, 0, 1, 0, 2, 0)]
        [InlineData("Clockwise", 4, 0, -1, -1, 0, 0)]
        [InlineData("Up", 0, 0, 0, 3, 0, 2)]
        [InlineData("Up", 0, 0, -1, -1, 0, 4)]
        [InlineData("Down", 0, 4, 0, 1, 0, 2)]
        [InlineData("Down", 0, 4, -1, -1, 0, 0)]
        public void BallRollsToTheWallOrTheLastCell(string turn, int x, int y, int wallX, int wallY, int endX, int endY)
        {
            var rig = Build(0, "00000", new Vector2Int(x, y), new Vector2Int(wallX, wallY));
            // The turn is looked up by field name on Rig, so each InlineData string must match a
            // field.
            Host.Perform((InputAction)typeof(Rig).GetField(turn)!.GetValue(rig));
            Host.Run(1f);
            Assert.Equal(new Vector2Int(endX, endY), _ball.CurrentPosition);
            Rig.Near(new Vector3(endX, 1f, endY), _ball.transform.localPosition);
        }

        /// <summary>
        /// The expected cells fit row × 5 + (hour − 1), where row is the first true signal: hour 3
        /// with b true gives 5 + 2 = 7. Hours 0 and 6, and no true row, close nothing.
        /// </summary>
        [Theory]
        [InlineData(3, "01100", 7)]
        [InlineData(5, "00001", 24)]
        [InlineData(0, "11111", -1)]
        [InlineData(6, "11111", -1)]
        [InlineData(3, "00000", -1)]
        public void ButtonsCloseAndOpenTheCellOfHourAndFirstTrueRow(int hour, string rows, int cell)
        {
            var rig = Build(hour, rows, Vector2Int.zero, NoWall);
            rig.Click(_set.transform.position);
            Assert.Equal(cell < 0 ? new int[0] : new[] { cell }, Closed());
            rig.Click(_reset.transform.position);
            Assert.Empty(Closed());
        }
    }
}
