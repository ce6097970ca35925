// Stand-in for UnityEngine.InputSystem.Mouse (Input System package): the mouse, present after every
// Host.Reset; the host sets its delta and scroll (kept until set again) and presses its buttons.
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem
{
    public class Mouse : InputDevice
    {
        public static Mouse current { get; private set; } = new Mouse();

        public Vector2Control delta { get; } = new Vector2Control();
        public Vector2Control scroll { get; } = new Vector2Control();
        public ButtonControl leftButton { get; } = new ButtonControl();
        public ButtonControl rightButton { get; } = new ButtonControl();

        private Mouse() { }

        /// <summary>A fresh mouse, still, with no button down.</summary>
        internal static void HostReset()
        {
            current = new Mouse();
        }
    }
}
