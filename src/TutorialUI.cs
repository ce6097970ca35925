/*
 * Shows a tutorial panel whose key sprite, button sprite, text and width all come from the same
 * index into four parallel arrays; TutoPanelOff hides the panel. Start fills the fixed "Press "
 * and " or " labels.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class TutorialUI : MonoBehaviour
{
    //TEXT
    [SerializeField] private GameObject tutoPanel;
    [SerializeField] private TextMeshProUGUI pressText, orText, tutoText;
    [SerializeField] private Image keyImage, buttonImage;
    [SerializeField] private Sprite[] keySprites, buttonSprites;
    [SerializeField] private string[] strings;
    [SerializeField] private float[] floats;
    [SerializeField] private RectTransform rectTransform;

    void Start()
    {
        pressText.text = "Press ";
        orText.text = " or ";
    }

    void Update()
    {

    }

    public void CheckTuto(int tutoNumber)
    {
        tutoPanel.SetActive(true);
        // tutoNumber must be a valid index in keySprites, buttonSprites, floats and strings alike,
        // otherwise an IndexOutOfRangeException is thrown after the panel is already shown.
        keyImage.sprite = keySprites[tutoNumber];
        buttonImage.sprite = buttonSprites[tutoNumber];
        // The panel's width comes from floats per entry; its height stays fixed at 100.
        rectTransform.sizeDelta = new Vector2(floats[tutoNumber], 100);
        tutoText.SetText(strings[tutoNumber]);
    }

    public void TutoPanelOff()
    {
        tutoPanel.SetActive(false);
    }

}
