// Stand-in for the Unity Input System package's UnityEngine.InputSystem.InputActionReference: a
// serialized link to an action.
namespace UnityEngine.InputSystem
{
    public class InputActionReference : Object
    {
        public InputAction action { get; private set; }

        public static InputActionReference Create(InputAction action)
        {
            return new InputActionReference { action = action, name = action.name };
        }
    }
}
