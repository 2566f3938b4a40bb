// Stand-in for Unity's UnityEngine.SerializeField: marks a private field a scene file sets.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
