/*
 * Lights or darkens a BulbAnimator from a boolean Signal. The bulb is on when the signal value
 * differs from invert. It follows OnChanged while enabled and applies the current value once at
 * Start.
 */
using System;
using PritaVo.Logic.Binary;
using Sapo.DI.Runtime.Attributes;
using UnityEngine;

namespace PritaVo.Components
{
    [RequireComponent(typeof(BulbAnimator))]
    public class Bulb : MonoBehaviour
    {
        [SerializeField]
        private Signal<bool> signal;
        [SerializeField]
        private bool invert;
        
        [CInject]
        private BulbAnimator _animator;
        
        private void Start()
        {
            if (signal == null) throw new NullReferenceException("Signal is not set");
            OnSignalChanged();
        }
    
        private void OnEnable()
        {
            signal.OnChanged += OnSignalChanged;
        }

        private void OnDisable()
        {
            signal.OnChanged -= OnSignalChanged;
        }

        private void OnSignalChanged()
        {
            // XOR: with invert true, a false signal lights the bulb.
            _animator.Enable(signal.Value ^ invert);
        }
    }
}
