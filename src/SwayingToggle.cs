/*
 * Loads the camera swaying preference from the PlayerPrefs key s_swaying, defaulting to on, and
 * pushes it to Settings and to the Toggle in Start. SwayingCheck then copies later Toggle states
 * into Settings and the label.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class SwayingToggle : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI textMeshPro;
    private bool isSwaying;

    void Start()
    {
        if (PlayerPrefs.HasKey("s_swaying"))
        {
            // The key is known to exist here, so the fallback argument has no effect; a stored 1
            // means on and any other value means off.
            isSwaying = PlayerPrefs.GetInt("s_swaying", isSwaying ? 1 : 0) == 1;
        }
        else
        {
            isSwaying = true; // Default value
        }

        Settings.getInstance.getSwaying = isSwaying;
        gameObject.GetComponent<Toggle>().isOn = isSwaying;
    }
    void Update()
    {
        
    }

    public void SwayingCheck()
    {
        // Reads the Toggle's current state, so this is meant to be called after the Toggle
        // changes.
        if (gameObject.GetComponent<Toggle>().isOn)
        {
            isSwaying = true;
            Settings.getInstance.getSwaying = isSwaying;
            textMeshPro.text = "Camera Swaying On";
        }
        else
        {
            isSwaying = false;
            Settings.getInstance.getSwaying = isSwaying;
            textMeshPro.text = "Camera Swaying Off";
        }
    }
}
