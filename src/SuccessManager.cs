/*
 * Tracks help uses, deaths and play time for achievements, persisting each in PlayerPrefs under
 * its own key. Start loads the stored values or zeroes them. Update adds frame time only while the
 * active scene has build index 2, and OnDestroy saves that time. The achievement checks compare
 * these counters and forward unlocks to GameManager, so callers must increment a counter before
 * checking it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SuccessManager : MonoBehaviour
{
    static SuccessManager instance;
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null before the first Awake and after
    /// destruction. Callers such as Buttons.HelpContinue dereference it directly.
    /// </summary>
    public static SuccessManager getInstance
    {
        get
        {
            return instance;
        }
    }

    int helpCount;
    int diedCount;
    float timeOfTheGame;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        if (PlayerPrefs.HasKey("s_helpcount"))
        {
            helpCount = PlayerPrefs.GetInt("s_helpcount");
        }
        else
        {
            ResetHelpCount();
        }

        if (PlayerPrefs.HasKey("s_diedcount"))
        {
            diedCount = PlayerPrefs.GetInt("s_diedcount");
        }
        else
        {
            ResetDiedCount();
        }

        if (PlayerPrefs.HasKey("s_gameTime"))
        {
            timeOfTheGame = PlayerPrefs.GetFloat("s_gameTime");
        }
        else
        {
            ResetTimeOfTheGame();
        }

    }

    private void Update()
    {
        TimeOfTheGame();
    }

    private void OnDestroy()
    {
        instance = null;
        // Play time is saved only here, while the counters save on every increment.
        PlayerPrefs.SetFloat("s_gameTime", timeOfTheGame);
    }

    public void TimeOfTheGame()
    {
        if(CheckActiveScene() == 2)
        {
            timeOfTheGame += Time.deltaTime;
        }
    }

    public void HelpCounter()
    {
        helpCount += 1;
        PlayerPrefs.SetInt("s_helpcount", helpCount);

        Debug.Log("aide " + helpCount.ToString() + " fois");
    }

    public void DiedCounter()
    {
        diedCount += 1;
        PlayerPrefs.SetInt("s_diedcount", diedCount);

        Debug.Log("mort " + diedCount.ToString() + " fois");
    }

    public void GameCompletedSuccess()
    {
        OnSuccess("ACH_GAMECOMPLETED");
    }

    public void RebootTheGameSuccess()
    {
        OnSuccess("ACH_REBOOTGAME");
    }

    public void FirstDeathSuccess()
    {
        // Fires only when diedCount is exactly 1, so the check must be called right after the
        // first DiedCounter.
        if (diedCount == 1)
        {
            OnSuccess("ACH_FIRSTDEATH");
        }
    }

    public void UseHelpSuccess()
    {
        if (helpCount == 1)
        {
            OnSuccess("ACH_HELP");
        }
    }

    public void NeverDiedSuccess()
    {
        if (diedCount == 0)
        {
            OnSuccess("ACH_NEVERDIED");
        }
    }

    public void NeverHelpedSuccess()
    {
        if (helpCount == 0)
        {
            OnSuccess("ACH_NEVERHELP");
        }
    }

    public void YouBeatTheClock()
    {
        // 3600 seconds of time counted in scene 2, which is under one hour.
        if (timeOfTheGame < 3600 )
        {
            OnSuccess("ACH_TIMEWIN");
        }
    }

    void OnSuccess(string successID)
    {
        GameManager.getInstance.UnlockAchievement(successID);
    }

    public void ResetHelpCount()
    {
        helpCount = 0;
    }

    public void ResetDiedCount()
    {
        diedCount = 0;
    }

    public void ResetTimeOfTheGame()
    {
        timeOfTheGame = 0;
    }

    int CheckActiveScene()
    {
        return SceneManager.GetActiveScene().buildIndex;
    }
}
