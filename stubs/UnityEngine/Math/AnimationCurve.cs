// Stand-in for Unity's UnityEngine.AnimationCurve: only the two-key ease-in-out curve the scripts use.
namespace UnityEngine
{
    public class AnimationCurve
    {
        private readonly float _timeStart;
        private readonly float _valueStart;
        private readonly float _timeEnd;
        private readonly float _valueEnd;

        private AnimationCurve(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            _timeStart = timeStart;
            _valueStart = valueStart;
            _timeEnd = timeEnd;
            _valueEnd = valueEnd;
        }

        /// <summary>Two keys with flat tangents: smoothstep between them, constant outside.</summary>
        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(timeStart, valueStart, timeEnd, valueEnd);
        }

        public float Evaluate(float time)
        {
            if (time <= _timeStart)
            {
                return _valueStart;
            }
            if (time >= _timeEnd)
            {
                return _valueEnd;
            }
            float u = (time - _timeStart) / (_timeEnd - _timeStart);
            float s = u * u * (3f - 2f * u);
            return _valueStart + (_valueEnd - _valueStart) * s;
        }
    }
}
