using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class FPSLimitSlider : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI textMeshPro;
    [Range(45,240)]
    private int fpsLimit = 240;

    Slider slider;

    private void Start()
    {
        slider = GetComponent<Slider>();

        if (PlayerPrefs.HasKey("s_fps_limit"))
        {
            fpsLimit = PlayerPrefs.GetInt("s_fps_limit");
        }
        else
        {
            fpsLimit = 240;
        }

        // Applied at Start so the cap holds before the slider is touched. The default is 240 when
        // nothing is saved.
        Application.targetFrameRate = fpsLimit;
        slider.value = fpsLimit;
    }

    private void Update()
    {
    }

    /// <summary>
    /// Fonction qui limite le framerate du jeu sur les pc puisque selon les fps le son devient plus aigu ou plus grave
    /// </summary>
    public void FPSLimiter()
    {
        // The slider value is truncated to an int. For example, 59.8 gives 59.
        fpsLimit = (int) slider.value;
        Application.targetFrameRate = fpsLimit;
        textMeshPro.text = fpsLimit.ToString() + " fps";
        PlayerPrefs.SetInt("s_fps_limit", fpsLimit);
    }
}
