/*
 * Outputs whether the maze ball's reported position equals the configured cell. The value is set
 * only from the position passed with the ball's OnChanged event, and enabling computes nothing.
 */
using PritaVo.Components.Maze;
using UnityEngine;

namespace PritaVo.Logic.Binary
{
    public class IsBallAtPositionSignal : BinarySignal
    {
        [SerializeField]
        private MazeBall ball;
        
        [SerializeField]
        private Vector2Int position;

        private void OnEnable()
        {
            ball.OnChanged += OnBallChanged;
        }

        private void OnDisable()
        {
            ball.OnChanged -= OnBallChanged;
        }

        private void OnBallChanged(Vector2Int pos)
        {
            Set(pos == position);
        }
    }
}
