// Replaces the Sapo.DI library's SInject attribute: the field receives the registered component of
// its type, from anywhere in the game.
using System;

namespace Sapo.DI.Runtime.Attributes
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SInject : Attribute
    {
    }
}
