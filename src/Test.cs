/*
 * Advances a time value by real time multiplied by speed, moves whole minutes into it and sends it
 * to every display each frame.
 */
using PritaVo.Components.Displays;
using PritaVo.Common;
using UnityEngine;

namespace PritaVo
{
    public class Test : MonoBehaviour
    {
        [SerializeField]
        private Display<SimpleTime>[] displays;

        [SerializeField]
        private float speed = 800f;
        
        private SimpleTime _sTime;
        private float _time;
        
        private void Update()
        {
            _time += Time.deltaTime * speed;

            // With speed 800 and a 0.1-second frame, _time gains 80, which gives 1 minute and
            // leaves 20 seconds.
            int minutes = (int)_time / 60;
            _time %= 60f;
            
            _sTime.AddMinutes(minutes);
            
            foreach (var display in displays)
            {
                display.Set(_sTime);
            }
        }
    }
}
