// Stand-in for UnityEngine.InputSystem.Key (Input System package): the keys the scripts read.
namespace UnityEngine.InputSystem
{
    public enum Key
    {
        W,
        A,
        S,
        D,
        E,
        F,
        T,
        Escape,
        LeftShift,
        LeftCtrl,
        Space,
    }
}
