// Stand-in for UnityEngine.InputSystem.InputDevice (Input System package): the base of the
// keyboard, mouse and gamepad, which are always present here.
namespace UnityEngine.InputSystem
{
    public abstract class InputDevice
    {
    }
}
