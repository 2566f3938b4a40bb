/*
 * Maps a value of type T to a modified one and exposes an OnChanged event.
 */
using System;

namespace PritaVo.Interfaces
{
    public interface IValueModifier<T>
    {
        event Action OnChanged;
        T Modify(T value);
    }
}
