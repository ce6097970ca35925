/*
 * Drives one of four sensitivity sliders, chosen in the Inspector by sentivityType, against the
 * shared Settings singleton. Awake reads the matching stored value into the slider. On change, the
 * UI calls the matching public method, which writes the value back and refreshes the label.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ControlSensitivitySliders : MonoBehaviour
{
    public enum SentivityType
    {
        MouseX, MouseY, JoystickX, JoystickY
    }

    [SerializeField] SentivityType sentivityType;
    [SerializeField] private TMP_Text valueText;

    Slider slider;

    private void Awake()
    {
        slider = GetComponent<Slider>();
        ImportPrefs();
    }

    void Update()
    {
    }

    public void JoystickXSensitivity()
    {
        Settings.getInstance.getJoystick_X_Sensitivity = slider.value;
        // Joystick values are shown halved and truncated, so a slider at 7 reads 3.
        valueText.text = ((int)(slider.value / 2)).ToString();
    }

    public void JoystickYSensitivity()
    {
        Settings.getInstance.getJoystick_Y_Sensitivity = slider.value;
        valueText.text = ((int)(slider.value / 2)).ToString();
    }

    public void MouseXSensitivity()
    {
        Settings.getInstance.getMouse_Horizontal_Sensitivity = slider.value;
        // Mouse values are shown at five times the slider, truncated, so 1.3 reads 6.
        valueText.text = ((int)(slider.value * 5)).ToString();
    }

    public void MouseYSensitivity()
    {
        Settings.getInstance.getMouse_Vertical_Sensitivity = slider.value;
        valueText.text = ((int)(slider.value * 5)).ToString();
    }

    void ImportPrefs()
    {
        // Each enum value maps to one Settings property; any other value leaves the slider at its
        // default.
        switch(sentivityType)
        {
            case SentivityType.MouseX:
                slider.value = Settings.getInstance.getMouse_Horizontal_Sensitivity;
                break;
            case SentivityType.MouseY:
                slider.value = Settings.getInstance.getMouse_Vertical_Sensitivity;
                break;
            case SentivityType.JoystickX:
                slider.value = Settings.getInstance.getJoystick_X_Sensitivity;
                break;
            case SentivityType.JoystickY:
                slider.value = Settings.getInstance.getJoystick_Y_Sensitivity;
                break;
        }
    }

}
