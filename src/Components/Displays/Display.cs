/*
 * Base for components that show a value of T: Clear resets the display and Set shows a value.
 */
using UnityEngine;

namespace PritaVo.Components.Displays
{
    public abstract class Display<T> : MonoBehaviour
    {
        public abstract void Clear();
        public abstract void Set(T value);
    }
}
