using System.Collections;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Steamworks;
using UnityEngine.Audio;
using TMPro;

/// <summary>
/// Scene-wide singleton that owns pause state, cursor lock, async scene loading and Steam
/// achievement and stat calls.
/// </summary>
public class GameManager : MonoBehaviour
{
    // Pause

    /// <summary>
    /// Delegates signatures for the event '<see cref="GameManager.onPauseCalled"/>'
    /// </summary>
    public delegate void OnPauseCalled(bool _isOnPause);
    /// <summary>
    /// Event that is triggered by '<see cref="onPause"/>' property
    /// </summary>
    public OnPauseCalled onPauseCalled;
    [SerializeField]
    private UnityEvent OnPauseEvent;
    [SerializeField]
    private UnityEvent OnUnpauseEvent;

    private bool pr_onPause;
    /// <summary>
    /// Reference of pr_onPause
    /// </summary>
    public bool onPause
    {
        get { return pr_onPause; }
        set
        {
            // Guarded so repeated sets to the same value never re-fire the pause events or the
            // onPauseCalled subscribers.
            if(pr_onPause != value)
            {
                pr_onPause = value;
                if (!pr_onPause) // if we goes back to the Normal mode (Dont Pause) --> we lock and hide the cursor
                {
                    Cursor.lockState = CursorLockMode.Locked;
                    Cursor.visible = false;
                    getPlayerMotor?.GetComponent<PlayerInteractor>().HideReticle(false);
                    OnUnpauseEvent?.Invoke();
                }
                else // if we goes to a pause menu --> we unlock and show the cursor
                {
                    Cursor.lockState = CursorLockMode.None;
                    Cursor.visible = true;
                    getPlayerMotor?.GetComponent<PlayerInteractor>().HideReticle(true);
                    OnPauseEvent?.Invoke();
                }

                // A timeScale of 0 freezes physics and scaled time while paused, so coroutines
                // waiting on scaled time stall too.
                Time.timeScale = pr_onPause ? 0 : 1;

                // Notify its subscribers.
                if (onPauseCalled != null) onPauseCalled(pr_onPause);
            }
        }
    }

    // PlayerMotor

    private PlayerMotor playerMotor;
    /// <summary>
    /// Encapsulates and return the existing '<see cref="PlayerMotor"/>' if exists. Search the scene for '<see cref="PlayerMotor"/>' if not exits yet.
    /// </summary>
    public PlayerMotor getPlayerMotor
    {
        get
        {
            // FindObjectOfType runs only while the cached reference is null, so a destroyed motor
            // is looked up again on the next access.
            if(playerMotor == null) playerMotor = FindObjectOfType<PlayerMotor>();
            return playerMotor;
        }
    }

    // PlayerInteractor

    private PlayerInteractor playerInteractor;
    /// <summary>
    /// Encapsulates and return the existing '<see cref="PlayerInteractor"/>' if exists. Search the scene for '<see cref="PlayerInteractor"/>' if not exits yet.
    /// </summary>
    public PlayerInteractor getPlayerInteractor
    {
        get
        {
            if(playerInteractor == null) playerInteractor = FindObjectOfType<PlayerInteractor>();
            return playerInteractor;
        }
    }

    // Singleton factory

    private static GameManager instance;
    /// <summary>
    /// Encapsulates and return the '<see cref="GameManager"/>' instance. Create one if not already created.
    /// </summary>
    public static GameManager getInstance
    {
        get
        {
            // AddComponent runs Awake at once, which assigns instance, so the fresh object is
            // returned on this same call.
            if(instance == null)
            {
                Debug.Log("Création d'un 'GameManager' dans la scene");
                new GameObject("GameManager").AddComponent(typeof(GameManager));
            }
            return instance;
        }
    }

    /// <summary>
    /// if <see cref="instance"/> is null set it to this: else destroy this because already exists.
    /// </summary>
    private void Awake()
    {
        // The first instance wins; any later one destroys its whole GameObject and returns before
        // touching pause state.
        if (instance == null) instance = this;
        else
        {
            Debug.Log("Suprression d'une instance 'GameManager' car celle ci est déjà présente !");
            Destroy(this.gameObject);
            return;
        }

        // Pause starts true-to-false only if it was set elsewhere first; on a fresh instance the
        // setter's guard skips this, so cursor lock is not applied here.
        onPause = false;
    }
    private void Start()
    {
        FindObjectOfType<AudioSoundVolumes>(true)?.SetSavedVolume();
        FindObjectOfType<AudioMusicVolumes>(true)?.SetSavedVolume();
        currentLoadingProgress = 0;
    }

    /// <summary>
    /// if the instance destroyed, destroy the reference to this singleton.
    /// </summary>
    private void OnDestroy()
    {
        // The duplicate destroyed in Awake leaves the surviving instance's reference alone.
        if (instance == this)
            instance = null;
    }

    /// <summary>
    /// Set the game pause/unpause reference to '<paramref name="_pause"/>'
    /// </summary>
    /// <param name="_pause"></param>
    public void SetPause(bool _pause)
    {
        onPause = _pause;
    }

    // Loading

    /// <summary>
    /// Encapsulates the current loading progress.
    /// </summary>
    public static float currentLoadingProgress
    {
        // Static, so it keeps the last value across instances; Start resets it to 0.
        get;
        private set;
    }

    // Steam

    /// <summary>
    /// Unlock a steam '<paramref name="_id"/>' achievement
    /// </summary>
    /// <param name="_id"></param>
    public void UnlockAchievement(string _id)
    {
        Debug.Log(" Try Unlock Achievement : " + _id);
        if (!SteamManager.Initialized)
        {
            return;
        }
        var playerName = SteamFriends.GetPersonaName();
        // An empty or null persona name is taken as no usable Steam user and only logs.
        if (playerName != null && playerName != "")
        {
            bool ach;
            // The achievement is set and stored only when Steam reports it as not yet unlocked, so
            // repeat calls do not store again.
            if (SteamUserStats.GetAchievement(_id, out ach))
            {
                if (ach == false)
                {
                    SteamUserStats.SetAchievement(_id);
                    SteamUserStats.StoreStats();
                    Debug.Log("Succes steam");
                }
            }
        }
        else { Debug.Log("Echec steam"); }
    }

    /// <summary>
    /// Sets the steam stat '<paramref name="_id"/>' to '<paramref name="_stat"/>'
    /// </summary>
    /// <param name="_id"></param>
    /// <param name="_stat"></param>
    public void SetSteamStats(string _id, int _stat)
    {
        if (!SteamManager.Initialized)
        {
            return;
        }

        int i;
        if (SteamUserStats.GetStat(_id, out i))
        {
            Debug.Log("Stat old steam : " + i);
            // Adds _stat to the current value rather than replacing it, e.g. old 3 with _stat 2
            // stores 5.
            SteamUserStats.SetStat(_id, i + _stat);
            SteamUserStats.StoreStats();
            Debug.Log("Stat new steam : " + (i +_stat));
        }
    }

    private IEnumerator LoadAsyncScene(int _id)
    {
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(_id);

        while (!asyncLoad.isDone) 
        {
            // Unity reports progress up to about 0.9 while loading, so this value may never reach
            // 1 before the scene switches.
            currentLoadingProgress = asyncLoad.progress;
            yield return null;
        }
    }

    /// <summary>
    /// Load scene of the buildSettings that have the '<paramref name="_idx"/>' index
    /// </summary>
    /// <param name="_idx"></param>
    public void LoadScene(int _idx)
    {
        StartCoroutine(LoadAsyncScene(_idx));
    }

    /// <summary>
    /// Lock (and hide) or unlock (and show) mouse cursor depends on '<paramref name="_lock"/>'
    /// </summary>
    /// <param name="_lock"></param>
    public void LockMouseCursor(bool _lock)
    {
        if(_lock)
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }
        else
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }
    }

    public void ChooseMusic(AudioClip _clip)
    {
        MusicManager.getInstance.ChooseMusic(_clip, true);
    }
}
