/*
 * Three-point curve value (Start, one Control, End) evaluated by nested lerps, with a length
 * estimate from its two control legs.
 */
using UnityEngine;

namespace PritaVo.Common
{
    public struct CubicBezierCurve
    {
        public Vector3 Start { get; set; }
        public Vector3 End { get; set; }
        public Vector3 Control { get; set; }

        public CubicBezierCurve(Vector3 start, Vector3 end, Vector3 control)
        {
            Start = start;
            End = end;
            Control = control;
        }

        /// <summary>
        /// Lerps both legs by t and then between the results; t=0.5 with Start (0,0,0), Control
        /// (1,1,0) and End (2,0,0) gives (1,0.5,0).
        /// </summary>
        public Vector3 Evaluate(float t)
        {
            return Vector3.Lerp(
                Vector3.Lerp(Start, Control, t),
                Vector3.Lerp(Control, End, t), t);
        }

        public float GetSimpleLength()
        {
            float s = Vector3.Distance(Start, Control);
            float e = Vector3.Distance(Control, End);

            return s + e;
        }
    }
}
