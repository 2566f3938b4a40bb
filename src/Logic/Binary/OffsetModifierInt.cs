/*
 * Adds a fixed offset to an integer while a boolean signal is true and passes the integer through
 * otherwise: with offset 2, 5 becomes 7 or stays 5. Subscribing to OnChanged subscribes directly
 * to the signal's own event.
 */
using System;
using PritaVo.Interfaces;
using UnityEngine;

namespace PritaVo.Logic.Binary
{
    [Serializable]
    public class OffsetModifierInt : IValueModifier<int>
    {
        [SerializeField]
        private Signal<bool> signal;
        
        [SerializeField]
        private int offset;
        
        public event Action OnChanged
        {
            add => signal.OnChanged += value;
            remove => signal.OnChanged -= value;
        }
        
        public int Modify(int value)
        {
            if (!signal.Value) return value;
            
            return value + offset;
        }
    }
}
