/*
 * Loads the vibration preference from the PlayerPrefs key s_vibrate, defaulting to on. It applies
 * the preference by enabling or disabling the scene's Rumbler component and by setting Settings,
 * then sets the Toggle to match. VibrationsCheck copies later Toggle states into the Rumbler,
 * Settings and the label.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class VibrationsToggle : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI textMeshPro;
    private bool isVibrate;
    private Rumbler rumbler;

    void Start()
    {
        // A Rumbler must exist in the scene, because it is dereferenced without a null check in
        // both Start and VibrationsCheck.
        rumbler = FindObjectOfType<Rumbler>();
        if (PlayerPrefs.HasKey("s_vibrate"))
        {
            isVibrate = PlayerPrefs.GetInt("s_vibrate", isVibrate ? 1 : 0) == 1;
        }
        else
        {
            isVibrate = true; // Default value
        }

        // Disabling the Rumbler component stops its Update-driven work; its other methods can
        // still be called.
        rumbler.enabled = isVibrate;
        Settings.getInstance.getVibration = isVibrate;
        gameObject.GetComponent<Toggle>().isOn = isVibrate;
    }
    void Update()
    {
        
    }

    public void VibrationsCheck()
    {
        if (gameObject.GetComponent<Toggle>().isOn)
        {
            isVibrate = true;
            rumbler.enabled = isVibrate;
            Settings.getInstance.getVibration = isVibrate;
            textMeshPro.text = "Vibrations On";
        }
        else
        {
            isVibrate = false;
            rumbler.enabled = isVibrate;
            Settings.getInstance.getVibration = isVibrate;
            textMeshPro.text = "Vibrations Off";

        }
    }
}
