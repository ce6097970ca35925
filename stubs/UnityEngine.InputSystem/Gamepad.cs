// Stand-in for UnityEngine.InputSystem.Gamepad (Input System package): the gamepad, present after
// every Host.Reset; the host sets its sticks and presses its buttons, and the motor speeds the
// scripts ask for are kept for reading back.
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem
{
    public class Gamepad : InputDevice
    {
        public static Gamepad current { get; private set; } = new Gamepad();

        public StickControl leftStick { get; } = new StickControl();
        public StickControl rightStick { get; } = new StickControl();

        public ButtonControl buttonSouth { get; } = new ButtonControl();
        public ButtonControl buttonEast { get; } = new ButtonControl();
        public ButtonControl startButton { get; } = new ButtonControl();
        public ButtonControl leftTrigger { get; } = new ButtonControl();
        public ButtonControl leftStickButton { get; } = new ButtonControl();

        /// <summary>Readback: the low-frequency (left, heavy) motor speed last set.</summary>
        public float lowFrequencyMotorSpeed { get; private set; }

        /// <summary>Readback: the high-frequency (right, light) motor speed last set.</summary>
        public float highFrequencyMotorSpeed { get; private set; }

        private Gamepad() { }

        public void SetMotorSpeeds(float lowFrequency, float highFrequency)
        {
            lowFrequencyMotorSpeed = lowFrequency;
            highFrequencyMotorSpeed = highFrequency;
        }

        /// <summary>A fresh gamepad: sticks centred, buttons up, motors still.</summary>
        internal static void HostReset()
        {
            current = new Gamepad();
        }
    }
}
