using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Fills the TMP_Dropdown on its object with the screen's resolutions ("width x height"), picks the
/// saved one or else the current one, and applies the chosen one. VSyncToggleUI reapplies it after
/// each VSync change.
/// </summary>
public class ResolutionButton : MonoBehaviour
{
    private TMP_Dropdown resolutionDropdown;
    private Resolution[] resolutions;

    //prefsSave
    private int currentResolutionIndex;

    private void Start()
    {
        LoadResolutions();

        // Listened from here, after the saved index is shown, so showing it does not save it again.
        resolutionDropdown.onValueChanged.AddListener(SetResolution);

        // The saved choice holds from the start, as the other graphics options.
        SetResolutionByCurrentIndex();
    }

    /// <summary>
    /// Done once, and also on demand: VSyncToggleUI's Start may set its Toggle, and so reapply the
    /// resolution, before this Start has run.
    /// </summary>
    private void LoadResolutions()
    {
        if (resolutions != null)
            return;

        resolutions = Screen.resolutions;
        resolutionDropdown = GetComponent<TMP_Dropdown>();

        List<string> _options = new List<string>();
        int _currentIndex = 0;
        for (int i = 0; i < resolutions.Length; i++)
        {
            _options.Add(resolutions[i].width + " x " + resolutions[i].height);

            if (resolutions[i].width == Screen.width && resolutions[i].height == Screen.height)
                _currentIndex = i;
        }

        // A saved index out of the list (another screen) is dropped for the current resolution.
        currentResolutionIndex = _currentIndex;
        if (PlayerPrefs.HasKey("s_resolution"))
        {
            int _savedIndex = PlayerPrefs.GetInt("s_resolution");
            if (_savedIndex >= 0 && _savedIndex < resolutions.Length)
                currentResolutionIndex = _savedIndex;
        }

        resolutionDropdown.ClearOptions();
        resolutionDropdown.AddOptions(_options);
        resolutionDropdown.value = currentResolutionIndex;
        resolutionDropdown.RefreshShownValue();
    }

    /// <summary>
    /// Dropdown value change: keeps the index, saves it and applies it.
    /// </summary>
    public void SetResolution(int _resolutionIndex)
    {
        currentResolutionIndex = _resolutionIndex;
        PlayerPrefs.SetInt("s_resolution", currentResolutionIndex);
        SetResolutionByCurrentIndex();
    }

    /// <summary>
    /// Applies the current index, keeping the fullscreen mode.
    /// </summary>
    public void SetResolutionByCurrentIndex()
    {
        LoadResolutions();

        Resolution _resolution = resolutions[currentResolutionIndex];
        Screen.SetResolution(_resolution.width, _resolution.height, Screen.fullScreen);
    }
}
