/*
 * Draws a cable as a chain of pooled segment objects laid along a BezierCurve, returning the
 * previous chain to the pool before building a new one.
 */
using System.Collections.Generic;
using PritaVo.Components.Pucks;
using PritaVo.Common;
using UnityEngine;
using PritaVo.Logic.Binary;
using Sapo.DI.Runtime.Attributes;

namespace PritaVo.Components.Power
{
    public class CableRenderer : MonoBehaviour
    {
        [SInject]
        private CableSegmentPool _pool;
        
        private readonly List<GameObject> _segments = new List<GameObject>();

        public void SetPoints(Vector3 from, Vector3 to, Vector3 startControl, Vector3 endControl)
        {
            BezierCurve curve = new BezierCurve(from, to, startControl, endControl);
            // About 20 segments per unit of control-polygon length, rounded up: a length of 0.37
            // gives 8; a zero length gives none.
            int segmentCount = Mathf.CeilToInt(curve.GetSimpleLength() * 20f);

            Hide();

            Vector3 previous = curve.Start;
            for (int i = 1; i <= segmentCount; i++)
            {
                GameObject segment = _pool.Get();
                segment.transform.SetParent(transform);
                // Each segment starts at the previous curve point and faces the next, so the chain
                // runs from Start through t=1/n up to t=1 at End.
                segment.transform.position = previous;

                float t = (float)i / segmentCount;
                previous = curve.Evaluate(t);
                segment.transform.LookAt(previous);

                _segments.Add(segment);
            }
        }

        public void Hide()
        {
            // Segments go back to the injected pool rather than being destroyed.
            foreach (GameObject segment in _segments)
            {
                _pool.Return(segment);
            }

            _segments.Clear();
        }
    }
}
