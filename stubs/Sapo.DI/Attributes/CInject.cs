// Replaces the Sapo.DI library's CInject attribute: the field receives the component of its type
// on its own GameObject.
using System;

namespace Sapo.DI.Runtime.Attributes
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class CInject : Attribute
    {
    }
}
