/*
 * Four-point curve value with a point evaluator and a cheap length estimate taken from its control
 * polygon.
 */
using UnityEngine;

namespace PritaVo.Common
{
    public struct BezierCurve
    {
        public Vector3 Start { get; set; }
        public Vector3 End { get; set; }

        public Vector3 StartControl { get; set; }
        public Vector3 EndControl { get; set; }

        public BezierCurve(Vector3 start, Vector3 end, Vector3 startControl, Vector3 endControl)
        {
            Start = start;
            End = end;

            StartControl = startControl;
            EndControl = endControl;
        }

        /// <summary>
        /// Lerps Start→StartControl and EndControl→End by t, then lerps between those two points by
        /// t again; t=0 gives Start and t=1 gives End.
        /// </summary>
        public Vector3 Evaluate(float t)
        {
            return Vector3.Lerp(
                Vector3.Lerp(Start, StartControl, t),
                Vector3.Lerp(EndControl, End, t), t);
        }

        /// <summary>
        /// Sums the three legs Start→StartControl→EndControl→End; for (0,0,0), (1,0,0), (1,1,0),
        /// (2,1,0) that is 1+1+1=3.
        /// </summary>
        public float GetSimpleLength()
        {
            float s = Vector3.Distance(Start, StartControl);
            float m = Vector3.Distance(StartControl, EndControl);
            float e = Vector3.Distance(EndControl, End);

            return s + m + e;
        }
    }
}
