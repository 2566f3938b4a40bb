/*
 * Stores a serialized array of maze cells and a cell size; Awake has an empty body and nothing
 * here reads either field.
 */
using System;
using UnityEngine;

namespace PritaVo.Components.Maze
{
    public class Maze : MonoBehaviour
    {
        [SerializeField]
        private MazeCell[] cells = Array.Empty<MazeCell>();

        [SerializeField]
        private Vector2 cellSize;

        private void Awake()
        {
        }
    }
}
