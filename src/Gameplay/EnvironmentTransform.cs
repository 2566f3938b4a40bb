/*
 * Empty marker component; GameFinish gets its transform by injection and scales it during the
 * ending.
 */
using PritaVo.Components;
using Sapo.DI.Runtime;
using Sapo.DI.Runtime.Attributes;
using UnityEngine;

namespace PritaVo.Gameplay
{
    [SRegister]
    public class EnvironmentTransform : MonoBehaviour
    {
        
    }
}
