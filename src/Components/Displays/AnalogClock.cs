/*
 * Animates two clock hands to show a SimpleTime. Set turns hours and minutes into fractional
 * hours, and a coroutine eases a stored raw time toward that value while rotating both hands each
 * frame. Starting a new move stops the one in progress, so the hands never get two animations at
 * once.
 */
using System.Collections;
using PritaVo.Common;
using UnityEngine;

namespace PritaVo.Components.Displays
{
    public class AnalogClock : Display<SimpleTime>
    {
        [SerializeField]
        private Transform hourHand;

        [SerializeField]
        private Transform minuteHand;

        public AudioSource audioSource;

        private float _currentRawTime;
        private Coroutine _routine;

        public override void Clear()
        {
            MoveTo(0f);
        }

        public override void Set(SimpleTime value)
        {
            value = value.ToAmPm();

            // Fractional hours, e.g. 3:30 becomes 3.5.
            float time = value.Hours + (value.Minutes / 60f);
            MoveTo(time);
        }

        private void MoveTo(float timeRaw)
        {
            timeRaw %= 720f;

            if (_routine != null) StopCoroutine(_routine);
            _routine = StartCoroutine(Routine_MoveTo(timeRaw));
        }

        private IEnumerator Routine_MoveTo(float timeRaw)
        {
            float time = 0f;

            while (time < 1f)
            {
                // time reaches 1 after about half a second; each frame the current value moves by
                // that growing fraction of the remaining gap.
                time += Time.deltaTime * 2f;

                _currentRawTime = Mathf.Lerp(_currentRawTime, timeRaw, time);

                SetHands(_currentRawTime);

                yield return null;
            }

            _currentRawTime = timeRaw;
            SetHands(_currentRawTime);

            _routine = null;
        }

        private void SetHands(float timeRaw)
        {
            // 30° per hour for the hour hand and a full turn per hour for the minute hand, both
            // about local Y; 3.5 gives 105° and 1260°, which shows as 180°.
            hourHand.localEulerAngles = new Vector3(0, timeRaw * 30f);
            minuteHand.localEulerAngles = new Vector3(0, timeRaw * 360f);
        }
    }
}
