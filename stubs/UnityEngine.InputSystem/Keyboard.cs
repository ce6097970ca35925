// Stand-in for UnityEngine.InputSystem.Keyboard (Input System package): the keyboard, present after
// every Host.Reset; the host presses and releases its keys.
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem
{
    public class Keyboard : InputDevice
    {
        public static Keyboard current { get; private set; } = new Keyboard();

        public KeyControl wKey { get; } = new KeyControl();
        public KeyControl aKey { get; } = new KeyControl();
        public KeyControl sKey { get; } = new KeyControl();
        public KeyControl dKey { get; } = new KeyControl();
        public KeyControl eKey { get; } = new KeyControl();
        public KeyControl tKey { get; } = new KeyControl();
        public KeyControl escapeKey { get; } = new KeyControl();
        public KeyControl leftShiftKey { get; } = new KeyControl();
        public KeyControl leftCtrlKey { get; } = new KeyControl();

        /// <summary>A fresh keyboard with every key up.</summary>
        internal static void HostReset()
        {
            current = new Keyboard();
        }
    }
}
