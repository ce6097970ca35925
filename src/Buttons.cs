/*
 * Exposes parameterless public methods for UI button events, nearly all of which forward straight
 * to the serialized NavigationUIManager, so the scene's buttons need only this one component. The
 * help-continue path updates the success counters before navigating. The help entry method only
 * moves keyboard or controller focus to the given selectable.
 */
using UnityEngine;
using UnityEngine.UI;

public class Buttons : MonoBehaviour
{
    /// <summary>
    /// Must be assigned in the Inspector, because every forwarding method dereferences it without a
    /// check.
    /// </summary>
    [SerializeField]
    NavigationUIManager navigationUIManager;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void BackToGame()
    {
        navigationUIManager.BackToGame();
    }

    public void BackToTitle()
    {
        navigationUIManager.BackToTitle();
    }

    public void BackToOptions()
    {
        navigationUIManager.BackToOptions();
    }

    public void GraphicOptions()
    {
        navigationUIManager.GraphicOptions();
    }

    public void AudioOptions()
    {
        navigationUIManager.AudioOptions();
    }

    public void SensivityOptions()
    {
        navigationUIManager.SensitivityOptions();
    }

    public void ControlsOptions()
    {
        navigationUIManager.ControlsOptions();
    }

    public void NewGame()
    {
        navigationUIManager.NewGame();
    }

    public void NewGameConfirmation()
    {
        navigationUIManager.NewGameConfirmation();
    }

    public void QuitGameConfirmation()
    {
        navigationUIManager.QuitGameConfirmation();
    }

    public void QuitApplicationConfirmation()
    {
        navigationUIManager.QuitApplicationConfirmation();
    }

    public void BackToGameMenu()
    {
        navigationUIManager.BackToGameMenu();
    }

    public void LoadSaveGame()
    {
        navigationUIManager.LoadSaveGame();
    }

    public void OptionsMenu()
    {
        navigationUIManager.OptionsMenu();
    }

    public void Credits()
    {
        navigationUIManager.Credits();
    }

    public void MenuCredits()
    {
        navigationUIManager.MenuCredits();
    }

    public void QuitGame()
    {
        navigationUIManager.QuitGame();
    }

    /// <summary>
    /// Moves the event system's current selection to the given element, so keyboard or controller
    /// navigation continues from it.
    /// </summary>
    public void HelpButtonEntryChange(Selectable selectable)
    {
        selectable.Select();
    }

    public void HelpContinue() 
    {
        // The counter must be incremented before UseHelpSuccess checks it, because the achievement
        // fires only when the count has just become 1, which is the first help use.
        SuccessManager.getInstance.HelpCounter();
        SuccessManager.getInstance.UseHelpSuccess();
        navigationUIManager.HelpContinue();
    }

    public void NormalContinue()
    {
        navigationUIManager.NormalContinue();
    }

    public void BackToDeathMenu()
    {
        navigationUIManager.BackToDeathMenu();
    }

    public void BackToMainFromDeath()
    {
        navigationUIManager.BackToMainFromDeath();
    }

    public void DeathQuitConfirmation()
    {
        navigationUIManager.DeathQuitConfirmation();
    }

    public void ContactUs()
    {
        navigationUIManager.ContactUs();
    }
}
