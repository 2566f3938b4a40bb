/*
 * A press-and-hold button. A press plays a click, fires OnPressed once and slides the button to
 * pressedPosition. While it is held, Update fires OnPressed again every cooldown seconds, and a
 * release slides it back. The shared _time countdown gates both the first press and the repeats.
 */
using System.Collections;
using PritaVo.Interfaces;
using UnityEngine;

namespace PritaVo.Components
{
    public class ButtonInteractable : MonoBehaviour, IInteractable
    {
        [SerializeField]
        private float cooldown;
        [SerializeField]
        private Vector3 pressedPosition;
        public AudioSource audioSource;
        
        public event System.Action? OnPressed;

        private bool _isPressed = false;
        private Vector3 _originalPosition;
        private Coroutine _routine;
        private float _time = 0;

        private void Awake()
        {
            _originalPosition = transform.localPosition;
        }

        public  void Interact(bool buttonDown)
        {
            if (!buttonDown)
            {
                // A release always clears the hold and returns the button, even when the press was
                // ignored.
                _isPressed = false;
                MoveTo(_originalPosition);
                return;
            };
            // A press during cooldown is dropped completely: no sound, no event, no movement.
            if (_time > 0) return;
            _isPressed = true;
            audioSource.Play();
            OnPressed?.Invoke();
            _time = cooldown;
            MoveTo(pressedPosition);
        }

        private void Update()
        {
            // The countdown keeps falling while idle, so after a pause the next press fires at
            // once.
            _time -= Time.deltaTime;
            if (_time > 0) return;
            if (!_isPressed) return;
            _time = cooldown;
            // Repeat fire: with cooldown 0.5, holding for 1.6 s fires at 0, 0.5, 1.0 and 1.5 s.
            OnPressed?.Invoke();
        }

        private void MoveTo(Vector3 position)
        {
            // Stopping the previous move keeps two coroutines from fighting over localPosition.
            if (_routine != null) StopCoroutine(_routine);
            _routine = StartCoroutine(Routine_MoveTo(position));
        }

        private IEnumerator Routine_MoveTo(Vector3 position)
        {
            float time = 0;
            Vector3 startPosition = transform.localPosition;
            while (time < 1)
            {
                // The slide lasts about a sixth of a second; lerping from the captured start keeps
                // the motion linear.
                time += Time.deltaTime * 6;
                transform.localPosition = Vector3.Lerp(startPosition, position, time);
                yield return null;
            }
            transform.localPosition = position;
        }
    }
}
