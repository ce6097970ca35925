/*
 * Binds a slider to the music volume. On Awake it restores the value stored under "s_music", or
 * 0.5 when nothing is stored, and pushes it to the music manager and the label. Each later slider
 * change goes through SetMusicVolume, which also saves the value.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AudioMusicVolumes : MonoBehaviour
{
    [SerializeField] private TMP_Text valueText;

    Slider slider;

    private void Awake()
    {
        SetSavedVolume();
    }

    /// <summary>
    /// Permet de set le slider selon ce qui a ete inscrit dans la sauvegarde
    /// </summary>
    public void SetSavedVolume()
    {
        if(slider == null) slider = GetComponent<Slider>();

        if (PlayerPrefs.HasKey("s_music"))
        {
            slider.value = PlayerPrefs.GetFloat("s_music");
        }
        else
        {
            slider.value = 0.5f;
        }

        // The label shows the slider as a truncated whole percentage, so 0.756 reads 75.
        valueText.text = ((int)(slider.value * 100)).ToString();
        MusicManager.getInstance.setVolume = slider.value;
    }

    public void SetMusicVolume()
    {
        valueText.text = ((int)(slider.value * 100)).ToString();
        MusicManager.getInstance.setVolume = slider.value;
        PlayerPrefs.SetFloat("s_music", slider.value);
    }
}
