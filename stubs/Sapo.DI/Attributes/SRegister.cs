// Replaces the Sapo.DI library's SRegister attribute: the marked component is registered for
// injection under the given type, by default its own class.
using System;

namespace Sapo.DI.Runtime.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SRegister : Attribute
    {
        public SRegister(Type type = null, bool flag = true)
        {
            Type = type;
            Flag = flag;
        }

        public Type Type { get; }

        /// <summary>
        /// Kept as given; nothing here reads it.
        /// </summary>
        public bool Flag { get; }
    }
}
