// Stand-in for UnityEngine.InputSystem.Controls (Input System package): the buttons, keys and 2D
// axes of a device. The host sets them (Press/Release, Set); a press counts for "this frame" on
// the next frame the host runs, as the engine reads input at the start of a frame.
namespace UnityEngine.InputSystem.Controls
{
    /// <summary>A button, pressed or not; ReadValue gives 1 or 0.</summary>
    public class ButtonControl
    {
        private bool pressed;
        // Frame on which the last press is seen; 0 means never.
        private int pressFrame;

        public bool isPressed { get { return pressed; } }

        public bool wasPressedThisFrame { get { return pressFrame != 0 && pressFrame == Time.frameCount; } }

        public float ReadValue() { return pressed ? 1f : 0f; }

        /// <summary>Host side: the button goes down (nothing happens if it is already down).</summary>
        public void Press()
        {
            if (pressed) return;
            pressed = true;
            pressFrame = Time.frameCount + 1;
        }

        /// <summary>Host side: the button comes up (nothing happens if it is already up).</summary>
        public void Release()
        {
            if (!pressed) return;
            pressed = false;
        }
    }

    /// <summary>A keyboard key.</summary>
    public class KeyControl : ButtonControl
    {
    }

    /// <summary>A 2D value (mouse delta or scroll, stick); it keeps what the host last set.</summary>
    public class Vector2Control
    {
        private Vector2 current;

        public Vector2 ReadValue() { return current; }

        /// <summary>Host side: sets the value read until the next Set.</summary>
        public void Set(Vector2 value) { current = value; }
    }

    /// <summary>A gamepad stick.</summary>
    public class StickControl : Vector2Control
    {
    }
}
