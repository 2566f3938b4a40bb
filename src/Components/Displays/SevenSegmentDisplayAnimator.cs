/*
 * Drives one seven-segment digit by swapping each segment renderer between an on and an off
 * material. Set maps a digit 0–9 to a list of segment indexes, EnableSegments turns the listed
 * indexes on and all others off, and SetSegment maps each index to its renderer. Awake clears the
 * digit, so every segment starts with the off material.
 */
using System;
using System.Linq;
using UnityEngine;

namespace PritaVo.Components.Displays
{
    public class SevenSegmentDisplayAnimator : Display<int>
    {
        [SerializeField]
        private Material onMaterial;

        [SerializeField]
        private Material offMaterial;

        [SerializeField]
        private Renderer horizontalTop;

        [SerializeField]
        private Renderer horizontalMiddle;

        [SerializeField]
        private Renderer horizontalBottom;

        [SerializeField]
        private Renderer verticalTopLeft;

        [SerializeField]
        private Renderer verticalTopRight;

        [SerializeField]
        private Renderer verticalBottomLeft;

        [SerializeField]
        private Renderer verticalBottomRight;

        private void Awake()
        {
            Clear();
        }

        /// <summary>
        /// Passing no indexes turns all seven segments off.
        /// </summary>
        public override void Clear()
        {
            EnableSegments();
        }

        public override void Set(int value)
        {
            // Values outside 0–9 return without touching the segments, so the previous digit stays
            // visible.
            if (value < 0 || value > 9) return;

            // Indexes: 0 top, 1 middle, 2 bottom, 3 top-left, 4 top-right, 5 bottom-left, 6
            // bottom-right; for example 7 lights top, top-right and bottom-right.
            switch (value)
            {
                case 0:
                    EnableSegments(0, 2, 3, 4, 5, 6);
                    break;

                case 1:
                    EnableSegments(4, 6);
                    break;

                case 2:
                    EnableSegments(0, 1, 2, 4, 5);
                    break;

                case 3:
                    EnableSegments(0, 1, 2, 4, 6);
                    break;

                case 4:
                    EnableSegments(1, 3, 4, 6);
                    break;

                case 5:
                    EnableSegments(0, 1, 2, 3, 6);
                    break;

                case 6:
                    EnableSegments(0, 1, 2, 3, 5, 6);
                    break;

                case 7:
                    EnableSegments(0, 4, 6);
                    break;

                case 8:
                    EnableSegments(0, 1, 2, 3, 4, 5, 6);
                    break;

                case 9:
                    EnableSegments(0, 1, 2, 3, 4, 6);
                    break;
            }
        }

        private void EnableSegments(params int[] indexes)
        {
            // Every one of the seven segments is written on each call, so no earlier state carries
            // into the next digit; a listed index above 6 is never visited and is ignored.
            for (int i = 0; i < 7; i++)
            {
                SetSegment(i, indexes.Contains(i));
            }
        }

        private void SetSegment(int index, bool state)
        {
            switch (index)
            {
                case 0:
                    SetSegment(horizontalTop, state);
                    break;

                case 1:
                    SetSegment(horizontalMiddle, state);
                    break;

                case 2:
                    SetSegment(horizontalBottom, state);
                    break;

                case 3:
                    SetSegment(verticalTopLeft, state);
                    break;

                case 4:
                    SetSegment(verticalTopRight, state);
                    break;

                case 5:
                    SetSegment(verticalBottomLeft, state);
                    break;

                case 6:
                    SetSegment(verticalBottomRight, state);
                    break;

                // Only reachable with an index outside 0–6, which EnableSegments never passes.
                default:
                    throw new ArgumentOutOfRangeException(nameof(index), index, null);
            }
        }

        private void SetSegment(Renderer renderer, bool state)
        {
            // All segments share the same two material references; every renderer field must be
            // assigned.
            renderer.material = state ? onMaterial : offMaterial;
        }
    }
}
