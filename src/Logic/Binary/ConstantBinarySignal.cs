/*
 * Outputs a boolean that is set in the inspector or through SetValue. Start pushes the serialized
 * value once.
 */
using UnityEngine;

namespace PritaVo.Logic.Binary
{
    public class ConstantBinarySignal : BinarySignal
    {
        [SerializeField]
        private bool value;

        private void Start()
        {
            Set(value);
        }

        public void SetValue(bool v)
        {
            value = v;
            Set(v);
        }
    }
}
