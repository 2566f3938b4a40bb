/*
 * Hides an object by turning it half a turn around axis on Awake and keeping a linked behaviour
 * disabled. Activate plays a metal click, enables that behaviour and animates the turn back.
 * Level.UnlockNewCondition calls it when a condition unlocks.
 */
using System.Collections;
using System.Collections.Generic;
using Sapo.DI.Runtime.Attributes;
using UnityEngine;

namespace PritaVo.Components
{
    public class HiddenComponent : MonoBehaviour
    {
        [SerializeField]
        private Vector3Int axis;
        [SerializeField] 
        private MonoBehaviour toEnable;
        
        [SInject]
        private AudioLibrary _soundSource;
        
        private bool _active;

        public bool IsActive => _active;
        
        private void Awake()
        {
            // Adds 180 degrees per axis component, so axis (0,1,0) turns the object half around Y.
            transform.localRotation = Quaternion.Euler(transform.localEulerAngles + (Vector3)axis * 180);
            if (toEnable) toEnable.enabled = false;
        }

        public void Activate()
        {
            // Activation happens once; later calls return before any sound or rotation.
            if (_active) return;
            _soundSource.metalClick.Play();
            _active = true;
            if (toEnable) toEnable.enabled = true;
            StartCoroutine(ChangeRotation());
        }

        private IEnumerator ChangeRotation()
        {
            float time = 0;
            var start = transform.localRotation.eulerAngles;
            // Another half turn from the hidden pose brings the object back to how it faced before
            // Awake.
            var end = start + (Vector3)axis * 180;
            var curve = AnimationCurve.EaseInOut(0, 0, 1, 1);
            while (time < 1)
            {
                // At 2.5 per second the turn takes 0.4 s, and the ease curve slows its start and
                // end.
                time += Time.deltaTime * 2.5f;
                float eval = curve.Evaluate(time);
                transform.localRotation = Quaternion.Euler(Vector3.Lerp(start, end, eval));
                yield return null;
            }
            transform.localRotation = Quaternion.Euler(end);
        }
    }
}
