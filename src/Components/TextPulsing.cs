/*
 * Pulses a text's alpha between 0.1 and 0.8 with a period of about 4.2 seconds and keeps its
 * starting RGB; the sine is first remapped from -1..1 to 0..1.
 */
using System.Transactions;
using TMPro;
using UnityEngine;

namespace PritaVo.Components
{
    public class TextPulsing : MonoBehaviour
    {
        public TMP_Text text;

        private Color _originalColor;

        private void Start()
        {
            _originalColor = text.color;
        }

        private void Update()
        {
            text.color = new Color(_originalColor.r, _originalColor.g, _originalColor.b,
                .1f + .7f * (Mathf.Sin(Time.time * 1.5f) / 2 + .5f));
        }
    }
}
