using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Drives the gamepad motors for a timed rumble: constant, pulsed or linear. A new rumble replaces
/// the running one. The motors go back to 0 when the duration ends and when the component is
/// disabled, which is how VibrationsToggle switches vibrations off.
/// </summary>
public class Rumbler : MonoBehaviour
{
    private enum RumblePattern
    {
        Constant,
        Pulse,
        Linear
    }

    private RumblePattern activeRumblePattern;
    private bool isRumbling;
    private float rumbleDuration;
    private float rumbleTimer;
    private float pulseInterval;

    private float lowStart;
    private float lowEnd;
    private float highStart;
    private float highEnd;

    /// <summary>
    /// Both motors at a fixed speed for _duration seconds.
    /// </summary>
    public void RumbleConstant(float _low, float _high, float _duration)
    {
        StartRumble(RumblePattern.Constant, _low, _low, _high, _high, 0f, _duration);
    }

    /// <summary>
    /// Motors on for _interval seconds, off for the next _interval, and so on for _duration seconds.
    /// </summary>
    public void RumblePulse(float _low, float _high, float _interval, float _duration)
    {
        StartRumble(RumblePattern.Pulse, _low, _low, _high, _high, _interval, _duration);
    }

    /// <summary>
    /// Motor speeds go in a straight line from their start to their end value over _duration
    /// seconds.
    /// </summary>
    public void RumbleLinear(float _lowStart, float _lowEnd, float _highStart, float _highEnd, float _duration)
    {
        StartRumble(RumblePattern.Linear, _lowStart, _lowEnd, _highStart, _highEnd, 0f, _duration);
    }

    private void StartRumble(RumblePattern _pattern, float _lowStart, float _lowEnd, float _highStart, float _highEnd, float _interval, float _duration)
    {
        // Vibrations off: VibrationsToggle disables this component, and no rumble starts.
        if (!isActiveAndEnabled)
        {
            return;
        }

        activeRumblePattern = _pattern;
        lowStart = _lowStart;
        lowEnd = _lowEnd;
        highStart = _highStart;
        highEnd = _highEnd;
        pulseInterval = _interval;
        rumbleDuration = _duration;
        rumbleTimer = 0f;

        isRumbling = true;
        // The motors start on the frame of the call, not one frame later.
        ApplyMotorSpeeds();
    }

    /// <summary>
    /// Unscaled time, so a pause (timeScale 0) does not leave the motors running forever.
    /// </summary>
    private void Update()
    {
        if (!isRumbling)
        {
            return;
        }

        rumbleTimer += Time.unscaledDeltaTime;
        if (rumbleTimer >= rumbleDuration)
        {
            StopRumble();
            return;
        }

        ApplyMotorSpeeds();
    }

    private void ApplyMotorSpeeds()
    {
        float _low = lowStart;
        float _high = highStart;

        switch (activeRumblePattern)
        {
            case RumblePattern.Constant:
                break;

            case RumblePattern.Pulse:
                // Even intervals are on and odd ones off. An interval of 0 or less never pulses
                // and rumbles like a constant one.
                if (pulseInterval > 0f && ((int)(rumbleTimer / pulseInterval)) % 2 == 1)
                {
                    _low = 0f;
                    _high = 0f;
                }
                break;

            case RumblePattern.Linear:
                float _progress = rumbleTimer / rumbleDuration;
                _low = Mathf.Lerp(lowStart, lowEnd, _progress);
                _high = Mathf.Lerp(highStart, highEnd, _progress);
                break;
        }

        SetMotorSpeeds(_low, _high);
    }

    private void StopRumble()
    {
        isRumbling = false;
        rumbleTimer = 0f;
        SetMotorSpeeds(0f, 0f);
    }

    private void SetMotorSpeeds(float _low, float _high)
    {
        // No gamepad plugged in: nothing to drive.
        if (Gamepad.current != null)
        {
            Gamepad.current.SetMotorSpeeds(_low, _high);
        }
    }

    private void OnDisable()
    {
        StopRumble();
    }
}
