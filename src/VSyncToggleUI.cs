/*
 * Restores the VSync preference from the PlayerPrefs key s_vsync, defaulting to on, and applies it
 * to QualitySettings.vSyncCount and to the Toggle. Each VSyncCheck reapplies the Toggle's state,
 * saves it, updates the label, and asks the ResolutionButton to reapply the current resolution.
 * While VSync is on, the FPS slider is locked and greyed; turning VSync off unlocks it and
 * restores the colours cached in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class VSyncToggleUI : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI textMeshPro;
    [SerializeField] private Slider fpsSlider;
    [SerializeField] private Image fillFpsSlider, backgroundFpsSlider;
    [SerializeField] private ResolutionButton resolutionButton;

    private Color originColorBackground, originColorFill;

    //prefsSave
    private bool vSync = true;
    void Start()
    {
        // These colours are cached before any greying so that turning VSync off can restore them.
        originColorBackground = backgroundFpsSlider.color;
        originColorFill = fillFpsSlider.color;

        // allons la recupérer
        if (PlayerPrefs.HasKey("s_vsync"))
        {
            vSync = (PlayerPrefs.GetInt("s_vsync", vSync ? 1 : 0) == 1);
        }
        else
        {
            vSync = true; // Default value
        }
        // A vSyncCount of 1 waits for every vertical blank, and 0 turns the wait off.
        QualitySettings.vSyncCount = vSync ? 1 : 0;
        gameObject.GetComponent<Toggle>().isOn = vSync;
    }
    void Update()
    {
        
    }

    public void VSyncCheck()
    {
        if (gameObject.GetComponent<Toggle>().isOn)
        {
            // The FPS slider is locked while VSync is on, since vSyncCount then governs the frame
            // rate.
            fpsSlider.interactable = false;
            fillFpsSlider.color = Color.grey;
            backgroundFpsSlider.color = Color.grey;
            vSync = true;
            QualitySettings.vSyncCount = vSync ? 1 : 0;
            textMeshPro.text = "VSync On";
            resolutionButton.SetResolutionByCurrentIndex();
            // Saving on every change means Start reads this choice back on the next run.
            PlayerPrefs.SetInt("s_vsync", vSync ? 1 : 0);
        }
        else
        {
            fpsSlider.interactable = true;
            fillFpsSlider.color = originColorFill;
            backgroundFpsSlider.color = originColorBackground;
            vSync = false;
            QualitySettings.vSyncCount = vSync ? 1 : 0;
            textMeshPro.text = "VSync Off";
            resolutionButton.SetResolutionByCurrentIndex();
            PlayerPrefs.SetInt("s_vsync", vSync ? 1 : 0);
        }
    }
}
