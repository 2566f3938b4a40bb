// Stand-in for Unity's UnityEngine.AnimationCurve: only the two-key ease-in-out curve the scripts use.
namespace UnityEngine
{
    public class AnimationCurve
    {
        private readonly float timeStart;
        private readonly float valueStart;
        private readonly float timeEnd;
        private readonly float valueEnd;

        private AnimationCurve(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            this.timeStart = timeStart;
            this.valueStart = valueStart;
            this.timeEnd = timeEnd;
            this.valueEnd = valueEnd;
        }

        /// <summary>Two keys with flat tangents: smoothstep between them, constant outside.</summary>
        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(timeStart, valueStart, timeEnd, valueEnd);
        }

        public float Evaluate(float time)
        {
            if (time <= timeStart)
            {
                return valueStart;
            }
            if (time >= timeEnd)
            {
                return valueEnd;
            }
            float u = (time - timeStart) / (timeEnd - timeStart);
            float s = u * u * (3f - 2f * u);
            return valueStart + (valueEnd - valueStart) * s;
        }
    }
}
