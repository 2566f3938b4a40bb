/*
 * Outputs the implication of two boolean signals. It is false only when condition is true and
 * result is false, and true in the other three cases. A change on either input triggers a
 * recompute.
 */
using UnityEngine;

namespace PritaVo.Logic.Binary
{
    public class ImplicationSignal : BinarySignal
    {
        [SerializeField]
        private Signal<bool> condition;
        
        [SerializeField]
        private Signal<bool> result;
        
        private void OnEnable()
        {
            condition.OnChanged += OnRefresh;
            result.OnChanged += OnRefresh;
            OnRefresh();
        }
        
        private void OnDisable()
        {
            condition.OnChanged -= OnRefresh;
            result.OnChanged -= OnRefresh;
        }
        
        private void OnRefresh()
        {
            Set(!condition.Value || result.Value);
        }
    }
}
