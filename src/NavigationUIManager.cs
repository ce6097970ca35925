using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Title, pause, options and death menus. Buttons forwards each menu button here and DeadBox
/// calls DeathMenu at the end of the death animation. Each page is a panel; opening one hides the
/// others. In game it follows the pause: paused shows the game menu, resumed hides every panel.
/// </summary>
public class NavigationUIManager : MonoBehaviour
{
    [Header("Scenes")]
    [SerializeField, Tooltip("Index de la scene titre dans les build settings")]
    private int titleSceneIndex = 0;
    [SerializeField, Tooltip("Index de la scene de jeu dans les build settings")]
    private int gameSceneIndex = 2;

    [Header("Menus")]
    [SerializeField, Tooltip("Menu principal ou menu pause")]
    private GameObject gameMenuPanel;
    [SerializeField]
    private GameObject creditsPanel;
    [SerializeField]
    private GameObject contactPanel;

    [Header("Options")]
    [SerializeField]
    private GameObject optionsPanel;
    [SerializeField]
    private GameObject graphicOptionsPanel;
    [SerializeField]
    private GameObject audioOptionsPanel;
    [SerializeField]
    private GameObject sensitivityOptionsPanel;
    [SerializeField]
    private GameObject controlsOptionsPanel;

    [Header("Confirmations")]
    [SerializeField]
    private GameObject newGameConfirmationPanel;
    [SerializeField, Tooltip("Quitter la partie pour le titre")]
    private GameObject quitGameConfirmationPanel;
    [SerializeField, Tooltip("Quitter le jeu")]
    private GameObject quitApplicationConfirmationPanel;

    [Header("Death")]
    [SerializeField]
    private GameObject deathMenuPanel;
    [SerializeField]
    private GameObject deathQuitConfirmationPanel;
    [SerializeField, Tooltip("Panneau d'aide ; son bouton appelle NormalContinue")]
    private GameObject helpPanel;
    [SerializeField]
    private Image helpImage;
    [SerializeField]
    private HelpPicSpritesList helpPicSprites;

    private GameObject[] panels;
    private GameManager gameManager;

    private void Awake()
    {
        panels = new GameObject[]
        {
            gameMenuPanel, creditsPanel, contactPanel,
            optionsPanel, graphicOptionsPanel, audioOptionsPanel, sensitivityOptionsPanel, controlsOptionsPanel,
            newGameConfirmationPanel, quitGameConfirmationPanel, quitApplicationConfirmationPanel,
            deathMenuPanel, deathQuitConfirmationPanel, helpPanel
        };
    }

    private void Start()
    {
        // Kept to unsubscribe: GameManager.getInstance would create a new one while the scene goes.
        gameManager = GameManager.getInstance;
        gameManager.onPauseCalled += OnPauseCalled;
    }

    private void OnDestroy()
    {
        if (gameManager != null)
            gameManager.onPauseCalled -= OnPauseCalled;
    }

    private void OnPauseCalled(bool _isOnPause)
    {
        if (_isOnPause)
            ShowPanel(gameMenuPanel);
        else
            ShowPanel(null);
    }

    /// <summary>
    /// Shows _panel and hides every other panel; null hides them all.
    /// </summary>
    private void ShowPanel(GameObject _panel)
    {
        for (int i = 0; i < panels.Length; i++)
        {
            if (panels[i] != null && panels[i] != _panel)
                panels[i].SetActive(false);
        }

        if (_panel != null)
            _panel.SetActive(true);
    }

    #region Game menu
    /// <summary>
    /// Resumes; OnPauseCalled then hides the panels.
    /// </summary>
    public void BackToGame()
    {
        GameManager.getInstance.SetPause(false);
    }

    public void BackToTitle()
    {
        GameManager.getInstance.LoadScene(titleSceneIndex);
    }

    public void BackToGameMenu()
    {
        ShowPanel(gameMenuPanel);
    }

    /// <summary>
    /// Asks for confirmation first: NewGameConfirmation erases the save.
    /// </summary>
    public void NewGame()
    {
        ShowPanel(newGameConfirmationPanel);
    }

    /// <summary>
    /// Deletes the save and loads the game scene, where Party creates a new party.
    /// </summary>
    public void NewGameConfirmation()
    {
        Debug.Log("Nouvelle partie : suppression de la sauvegarde");
        PartyData.DeleteFile();
        GameManager.getInstance.LoadScene(gameSceneIndex);
    }

    /// <summary>
    /// Loads the game scene keeping the save, which Party loads at its Start.
    /// </summary>
    public void LoadSaveGame()
    {
        GameManager.getInstance.LoadScene(gameSceneIndex);
    }

    public void QuitGameConfirmation()
    {
        ShowPanel(quitGameConfirmationPanel);
    }

    public void QuitApplicationConfirmation()
    {
        ShowPanel(quitApplicationConfirmationPanel);
    }

    public void QuitGame()
    {
        Debug.Log("Fermeture du jeu");
        Application.Quit();
    }

    /// <summary>
    /// Credits from the pause menu.
    /// </summary>
    public void Credits()
    {
        ShowPanel(creditsPanel);
    }

    /// <summary>
    /// Credits from the title menu.
    /// </summary>
    public void MenuCredits()
    {
        ShowPanel(creditsPanel);
    }

    public void ContactUs()
    {
        ShowPanel(contactPanel);
    }
    #endregion

    #region Options
    public void OptionsMenu()
    {
        ShowPanel(optionsPanel);
    }

    public void BackToOptions()
    {
        ShowPanel(optionsPanel);
    }

    public void GraphicOptions()
    {
        ShowPanel(graphicOptionsPanel);
    }

    public void AudioOptions()
    {
        ShowPanel(audioOptionsPanel);
    }

    public void SensitivityOptions()
    {
        ShowPanel(sensitivityOptionsPanel);
    }

    public void ControlsOptions()
    {
        ShowPanel(controlsOptionsPanel);
    }
    #endregion

    #region Death
    /// <summary>
    /// Called by DeadBox when the death animation ends; the cursor is freed for the menu.
    /// </summary>
    public void DeathMenu()
    {
        ShowPanel(deathMenuPanel);
        GameManager.getInstance.LockMouseCursor(false);
    }

    public void BackToDeathMenu()
    {
        ShowPanel(deathMenuPanel);
    }

    public void DeathQuitConfirmation()
    {
        ShowPanel(deathQuitConfirmationPanel);
    }

    public void BackToMainFromDeath()
    {
        GameManager.getInstance.LoadScene(titleSceneIndex);
    }

    /// <summary>
    /// Reloads the game scene, which starts again from the save.
    /// </summary>
    public void NormalContinue()
    {
        GameManager.getInstance.LoadScene(gameSceneIndex);
    }

    /// <summary>
    /// Buttons has already counted the help. Shows the help picture at the number of finished
    /// puzzles, the last one past the end of the list; the panel's button goes on with
    /// NormalContinue.
    /// </summary>
    public void HelpContinue()
    {
        ShowPanel(helpPanel);

        int _index = Mathf.Min(GetFinishedEnigmasCount(), helpPicSprites.helpPicSprites.Length - 1);
        helpImage.sprite = helpPicSprites.helpPicSprites[_index];
    }

    private int GetFinishedEnigmasCount()
    {
        EnigmasStateStruct[] _enigmas = SaveManager.getInstance.enigmasStates;
        int _count = 0;

        for (int i = 0; i < _enigmas.Length; i++)
        {
            if (_enigmas[i].finish)
                _count++;
        }
        return _count;
    }
    #endregion
}
