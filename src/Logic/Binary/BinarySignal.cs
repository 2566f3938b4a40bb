/*
 * Base for boolean signals, setting their DisabledValue to false.
 */
using UnityEngine;

namespace PritaVo.Logic.Binary
{
    public abstract class BinarySignal : Signal<bool>
    {
        protected override bool DisabledValue => false;
    }
}
