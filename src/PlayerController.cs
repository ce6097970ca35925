using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;

/// <summary>
/// Reads the player's input from the keyboard and mouse and from the gamepad, summed, and gives it
/// to PlayerMotor, PlayerInteractor, PlayerCameraZoom and TimeManager. Every value is read from the
/// devices when asked, so it does not depend on which script updates first in a frame.
/// </summary>
public class PlayerController : MonoBehaviour
{
    private PlayerCameraZoom cameraZoom;

    private void Start()
    {
        // The zoom sits on the player's camera, a child of the player.
        cameraZoom = GetComponentInChildren<PlayerCameraZoom>();
    }

    /// <summary>
    /// Movement: x strafes (right positive), y goes forward. Keys and left stick are summed and the
    /// length is capped at 1, so a diagonal is not faster than a straight line.
    /// </summary>
    public Vector2 axisInput
    {
        get
        {
            Vector2 _axis = Vector2.zero;

            Keyboard _keyboard = Keyboard.current;
            if (_keyboard != null)
            {
                if (_keyboard.dKey.isPressed) _axis.x += 1f;
                if (_keyboard.aKey.isPressed) _axis.x -= 1f;
                if (_keyboard.wKey.isPressed) _axis.y += 1f;
                if (_keyboard.sKey.isPressed) _axis.y -= 1f;
            }

            _axis += ReadStick(Gamepad.current?.leftStick);

            if (_axis.sqrMagnitude > 1f)
            {
                _axis = _axis.normalized;
            }
            return _axis;
        }
    }

    /// <summary>
    /// Yaw input. PlayerMotor turns the body by rotationY * 0.02 degrees each frame. The mouse delta
    /// is scaled by the mouse horizontal sensitivity and the right stick by the joystick X one;
    /// both are slowed by the zoom sensitivities while the camera is zoomed.
    /// </summary>
    public float rotationY
    {
        get
        {
            return ReadMouseDelta().x * getMouseSensitivity.x + ReadStick(Gamepad.current?.rightStick).x * getJoystickSensitivity.x;
        }
    }

    /// <summary>
    /// Pitch input, added to the camera pitch (rotationX * 0.02 degrees each frame): positive looks
    /// down. Pushing the mouse or the stick up looks up, unless the Y axis is inverted in Settings.
    /// </summary>
    public float rotationX
    {
        get
        {
            float _pitch = -(ReadMouseDelta().y * getMouseSensitivity.y + ReadStick(Gamepad.current?.rightStick).y * getJoystickSensitivity.y);
            return Settings.getInstance.getInvertYAxe ? -_pitch : _pitch;
        }
    }

    /// <summary>
    /// Held: left shift or the left stick button.
    /// </summary>
    public bool runPressed
    {
        get
        {
            return IsHeld(Keyboard.current?.leftShiftKey) || IsHeld(Gamepad.current?.leftStickButton);
        }
    }

    /// <summary>
    /// Held: left control or the east button.
    /// </summary>
    public bool crouchPressed
    {
        get
        {
            return IsHeld(Keyboard.current?.leftCtrlKey) || IsHeld(Gamepad.current?.buttonEast);
        }
    }

    /// <summary>
    /// Held: escape or start. PlayerMotor toggles the pause when it is released.
    /// </summary>
    public bool menuPressed
    {
        get
        {
            return IsHeld(Keyboard.current?.escapeKey) || IsHeld(Gamepad.current?.startButton);
        }
    }

    /// <summary>
    /// Held: T on the keyboard only. TimeManager rewinds the life timer while it is held.
    /// </summary>
    public bool timeCheatPressed
    {
        get
        {
            return IsHeld(Keyboard.current?.tKey);
        }
    }

    /// <summary>
    /// True only on the frame the interact input goes down (E, left click or the south button), so
    /// holding it uses a thing once.
    /// </summary>
    public bool interactPressed
    {
        get
        {
            return IsDown(Keyboard.current?.eKey) || IsDown(Mouse.current?.leftButton) || IsDown(Gamepad.current?.buttonSouth);
        }
    }

    /// <summary>
    /// Held: right click or the left trigger. PlayerCameraZoom narrows the view meanwhile.
    /// </summary>
    public bool zoomPressed
    {
        get
        {
            return IsHeld(Mouse.current?.rightButton) || IsHeld(Gamepad.current?.leftTrigger);
        }
    }

    /// <summary>
    /// Mouse horizontal and vertical sensitivities from Settings, times the zoom one while zoomed.
    /// </summary>
    private Vector2 getMouseSensitivity
    {
        get
        {
            Settings _settings = Settings.getInstance;
            float _zoom = getIsZoomed ? _settings.getZoomMouseSensitivity : 1f;
            return new Vector2(_settings.getMouse_Horizontal_Sensitivity, _settings.getMouse_Vertical_Sensitivity) * _zoom;
        }
    }

    /// <summary>
    /// Joystick X and Y sensitivities from Settings, times the zoom one while zoomed.
    /// </summary>
    private Vector2 getJoystickSensitivity
    {
        get
        {
            Settings _settings = Settings.getInstance;
            float _zoom = getIsZoomed ? _settings.getZoomJoystickSensitivity : 1f;
            return new Vector2(_settings.getJoystick_X_Sensitivity, _settings.getJoystick_Y_Sensitivity) * _zoom;
        }
    }

    private bool getIsZoomed
    {
        get
        {
            return cameraZoom != null && cameraZoom.getIsZoomed;
        }
    }

    private static Vector2 ReadMouseDelta()
    {
        if (Mouse.current == null)
        {
            return Vector2.zero;
        }
        return Mouse.current.delta.ReadValue();
    }

    private static Vector2 ReadStick(Vector2Control _stick)
    {
        if (_stick == null)
        {
            return Vector2.zero;
        }
        return _stick.ReadValue();
    }

    private static bool IsHeld(ButtonControl _button)
    {
        return _button != null && _button.isPressed;
    }

    private static bool IsDown(ButtonControl _button)
    {
        return _button != null && _button.wasPressedThisFrame;
    }
}
