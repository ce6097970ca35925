/*
 * Binds a slider to the global listener volume stored under "s_sound", which defaults to 0.5 when
 * absent. Start and SetSavedVolume run the same restore steps. SetSoundVolume, called on slider
 * changes, applies the value and saves it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AudioSoundVolumes : MonoBehaviour
{
    [SerializeField] private TMP_Text valueText;

    Slider slider;

    private void Start()
    {
        slider = GetComponent<Slider>();

        if (PlayerPrefs.HasKey("s_sound"))
        {
            slider.value = PlayerPrefs.GetFloat("s_sound");
        }
        else
        {
            slider.value = 0.5f;
        }

        valueText.text = ((int)(slider.value * 100)).ToString();
        // AudioListener.volume is a global gain, so this one value scales all audio heard through
        // the listener.
        AudioListener.volume = slider.value;
    }

    /// <summary>
    /// Permet de set le slider selon ce qui a ete inscrit dans la sauvegarde
    /// </summary>
    public void SetSavedVolume()
    {
        // The lazy lookup lets this method run before Start has cached the slider.
        if (slider == null) slider = GetComponent<Slider>();

        if (PlayerPrefs.HasKey("s_sound"))
        {
            slider.value = PlayerPrefs.GetFloat("s_sound");
        }
        else
        {
            slider.value = 0.5f;
        }

        valueText.text = ((int)(slider.value * 100)).ToString();
        AudioListener.volume = slider.value;
    }

    public void SetSoundVolume()
    {
        valueText.text = ((int)(slider.value * 100)).ToString();
        AudioListener.volume = slider.value;
        PlayerPrefs.SetFloat("s_sound", slider.value);
    }
}
