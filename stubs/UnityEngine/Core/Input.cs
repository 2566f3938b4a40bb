// Stand-in for Unity's legacy UnityEngine.Input: the player window's mouse and keys, as the host
// sets them (Host.cs). A press or release is seen during the next frame only.
namespace UnityEngine
{
    public static class Input
    {
        internal static bool PendingMouseDown;
        internal static bool PendingMouseUp;
        internal static bool PendingKey;
        private static bool _mouseDown;
        private static bool _mouseUp;
        private static bool _anyKeyDown;

        public static Vector3 mousePosition { get; internal set; }

        public static bool anyKeyDown => _anyKeyDown;

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && _mouseDown;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && _mouseUp;
        }

        internal static void BeginFrame()
        {
            _mouseDown = PendingMouseDown;
            _mouseUp = PendingMouseUp;
            _anyKeyDown = PendingKey || PendingMouseDown;
            PendingMouseDown = PendingMouseUp = PendingKey = false;
        }

        internal static void EndFrame()
        {
            _mouseDown = _mouseUp = _anyKeyDown = false;
        }
    }
}
