/*
 * A level counts as fulfilled when its AND signal is true. Conditions unlock one at a time in
 * array order: each adds its signals to the AND and activates its hidden components.
 * OnFulfilledAllConditions fires on each change of the AND signal that leaves it true, and PritaVo
 * uses it to decide when to unlock more.
 */
using System;
using PritaVo.Components;
using PritaVo.Logic.Binary;
using UnityEngine;

namespace PritaVo.Gameplay
{
    public class Level : MonoBehaviour
    {
        [System.Serializable]
        private struct Condition
        {
            public BinarySignal[] signalsToEnable;
            public HiddenComponent[] components;
        }
        
        [SerializeField]
        private AndSignal levelCompleteSignal;
        
        [SerializeField]
        private Condition[] conditions;
        
        private int _currentCondition = 0;

        public bool IsFulfilled => levelCompleteSignal.Value;
        
        public event Action? OnFulfilledAllConditions;

        private void OnEnable()
        {
            levelCompleteSignal.OnChanged += OnSignalChanged;
        }

        private void OnDisable()
        {
            levelCompleteSignal.OnChanged -= OnSignalChanged;
        }

        private void OnSignalChanged()
        {
            if (IsFulfilled)
            {
                OnFulfilledAllConditions?.Invoke();
            }
        }
        
        public void UnlockNewCondition()
        {
            // After the last condition, further calls do nothing.
            if (_currentCondition >= conditions.Length) return;
            var condition = conditions[_currentCondition];
           
            foreach (var signal in condition.signalsToEnable)
            {
                levelCompleteSignal.AddSignal(signal);
            }
            
            foreach (var component in condition.components)
            {
                component.Activate();
            }
           
            // The index moves on only after the condition is applied, so each condition applies at
            // most once.
            ++_currentCondition;
        }
    }
}
