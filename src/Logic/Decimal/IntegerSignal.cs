/*
 * Base for integer signals, setting their DisabledValue to 0.
 */
using PritaVo.Logic.Binary;

namespace PritaVo.Logic.Decimal
{
    public abstract class IntegerSignal : Signal<int>
    {
        protected override int DisabledValue => 0;
    }
}
