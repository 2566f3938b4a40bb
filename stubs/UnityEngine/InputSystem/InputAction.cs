// Stand-in for the Unity Input System package's UnityEngine.InputSystem.InputAction: an action
// the host performs (Host.Perform), raising performed.
using System;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        public InputAction(string name = null)
        {
            this.name = name;
        }

        public string name { get; }

        public event Action<CallbackContext> performed;

        internal void Perform()
        {
            performed?.Invoke(new CallbackContext());
        }

        public readonly struct CallbackContext
        {
        }
    }
}
