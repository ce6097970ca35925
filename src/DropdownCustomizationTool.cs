using TMPro;
using UnityEngine;

/// <summary>
/// Holds font, size, colour and sprite settings for the option list of the TMP_Dropdown on this
/// object.
/// </summary>
public class DropdownCustomizationTool : MonoBehaviour
{
    [SerializeField] int dropdownFontSize;                                              // apartition taille font dropdown list
    [SerializeField] TMP_FontAsset dropdownFont;                                        // apartion de la font dans sa liste d'option dans le dropdown
    [SerializeField] Color dropdownFontColor;                                           // apartion de la couleur de la font dans la liste d'option dans le dropdown
    [SerializeField] Sprite dropdownSprite;                                             // apartion du back sprite dans la liste d'option du dropdown

    TMP_Dropdown resolutionDropdown;
    
    // Start is called before the first frame update
    void Start()
    {
        // Needs a TMP_Dropdown on the same object. Otherwise the reference stays null.
        resolutionDropdown = GetComponent<TMP_Dropdown>();  
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
