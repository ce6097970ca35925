/*
 * Ties a slider to the post-process exposure, treating the slider as spanning -2 to 2. Start
 * restores the "s_bright" value, or 0 when absent, and SetBrightnessExposure saves each change.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BrightnessExposureSlider : MonoBehaviour
{
    [SerializeField] private TMP_Text valueText;

    [Range(-2,2)]
    Slider slider;

    float brightness;

    void Start()
    {
        slider = GetComponent<Slider>();

        if (PlayerPrefs.HasKey("s_bright"))
        {
            brightness = PlayerPrefs.GetFloat("s_bright");
        }
        else
        {
            brightness = 0;
        }

        valueText.text = ((int)(Mathf.InverseLerp(-2, 2, slider.value) * 100)).ToString();
        PostProcessControler.getInstance.setExposure = brightness;
        slider.value = brightness;
    }

    private void Update()
    {
    }

    public void SetBrightnessExposure()
    {
        // Maps -2..2 onto 0..100 for display: a value of 1 gives InverseLerp 0.75, shown as 75.
        valueText.text = ((int)(Mathf.InverseLerp(-2, 2, slider.value) * 100)).ToString();

        brightness = slider.value;
        PostProcessControler.getInstance.setExposure = brightness;

        PlayerPrefs.SetFloat("s_bright", brightness);
    }
}
