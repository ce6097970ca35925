// Stand-in for UnityEngine.InputSystem.Keyboard (Input System package): the keyboard, present after
// every Host.Reset; the host presses and releases its keys.
using System.Collections.Generic;
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem
{
    public class Keyboard : InputDevice
    {
        public static Keyboard current { get; private set; } = new Keyboard();

        private readonly Dictionary<Key, KeyControl> keys = new Dictionary<Key, KeyControl>();

        private Keyboard()
        {
            foreach (Key key in System.Enum.GetValues(typeof(Key)))
                keys[key] = new KeyControl(key);
        }

        public KeyControl this[Key key] { get { return keys[key]; } }

        public KeyControl wKey { get { return keys[Key.W]; } }
        public KeyControl aKey { get { return keys[Key.A]; } }
        public KeyControl sKey { get { return keys[Key.S]; } }
        public KeyControl dKey { get { return keys[Key.D]; } }
        public KeyControl eKey { get { return keys[Key.E]; } }
        public KeyControl fKey { get { return keys[Key.F]; } }
        public KeyControl tKey { get { return keys[Key.T]; } }
        public KeyControl escapeKey { get { return keys[Key.Escape]; } }
        public KeyControl leftShiftKey { get { return keys[Key.LeftShift]; } }
        public KeyControl leftCtrlKey { get { return keys[Key.LeftCtrl]; } }
        public KeyControl spaceKey { get { return keys[Key.Space]; } }

        /// <summary>A fresh keyboard with every key up.</summary>
        internal static void HostReset()
        {
            current = new Keyboard();
        }
    }
}
