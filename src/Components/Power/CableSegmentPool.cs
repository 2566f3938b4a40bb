using PritaVo.Common;
using Sapo.DI.Runtime.Attributes;

namespace PritaVo.Components.Power
{
    /// <summary>
    /// GameObjectPool subtype registered under its own type for CableRenderer's injection.
    /// </summary>
    [SRegister(typeof(CableSegmentPool), false)]
    public class CableSegmentPool : GameObjectPool
    {
        
    }
}
