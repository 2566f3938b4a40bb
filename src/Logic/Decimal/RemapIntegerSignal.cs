/*
 * Maps an integer signal through a lookup table built from inspector pairs and outputs the mapped
 * value, or DisabledValue (0) for any input that has no entry. Awake turns the pair array into a
 * dictionary before OnEnable first reads it, then empties the array.
 */
using System;
using System.Collections.Generic;
using PritaVo.Logic.Binary;
using UnityEngine;

namespace PritaVo.Logic.Decimal
{
    public class RemapIntegerSignal : IntegerSignal
    {
        [SerializeField]
        private Remap[] map = Array.Empty<Remap>();
        
        [SerializeField]
        private Signal<int> signal;

        private Dictionary<int, int> _map;
        
        [Serializable]
        private struct Remap
        {
            public int from;
            public int to;
        }
        
        private void Awake()
        {
            _map = new Dictionary<int, int>();
            foreach (var remap in map)
            {
                // Assigning through the indexer lets a later pair with the same from overwrite an
                // earlier one, so pairs 1→5 then 1→7 map 1 to 7.
                _map[remap.from] = remap.to;
            }
            map = Array.Empty<Remap>();
        }
        
        private void OnEnable()
        {
            signal.OnChanged += OnSignalChanged;
            
            OnSignalChanged();
        }
        
        private void OnDisable()
        {
            signal.OnChanged -= OnSignalChanged;
        }

        private void OnSignalChanged()
        {
            Set(_map.GetValueOrDefault(signal.Value, DisabledValue));
        }
    }
}
