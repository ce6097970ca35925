/*
 * Keeps the fullscreen mode in sync with a toggle and with the "s_fs" key, stored as 1 or 0. Start
 * restores the mode and defaults to fullscreen when nothing is saved. FullScreenCheck, called on
 * toggle changes, applies the new state, updates the label and saves it.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class FullScreenToggle : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI textMeshPro;
    bool isFullScreen;

    private void Start()
    {
        if (PlayerPrefs.HasKey("s_fs"))
        {
            // The stored int reads as true only when it equals 1; any other number means windowed.
            isFullScreen = PlayerPrefs.GetInt("s_fs", isFullScreen ? 1 : 0) == 1;
        }
        else
        {
            isFullScreen = true;
        }

        Screen.fullScreen = isFullScreen;
        GetComponent<Toggle>().isOn = isFullScreen;
    }

    private void Update()
    {
    }

    /// <summary>
    /// Verifie si le jeu est en fin plein ecran ou pas
    /// </summary>
    public void FullScreenCheck()
    {
        if (GetComponent<Toggle>().isOn)
        {
            isFullScreen = true;
            Screen.fullScreen = isFullScreen;
            textMeshPro.text = "FullScreen On";
            PlayerPrefs.SetInt("s_fs", isFullScreen ? 1 : 0);
        }
        else if (GetComponent<Toggle>().isOn == false)
        {
            isFullScreen = false;
            Screen.fullScreen = isFullScreen;
            textMeshPro.text = "FullScreen Off";
            PlayerPrefs.SetInt("s_fs", isFullScreen ? 1 : 0);
        }
    }
}
