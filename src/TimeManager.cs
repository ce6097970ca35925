/*
 * Runs a game-time countdown that starts at startTimeFromNewGame × scaleTime. Each frame, Update
 * takes one of three paths. While the player holds the time cheat, time climbs back to the start
 * value. While a rewind granted by SetLifeTime is pending, time climbs along backTimeCurve and
 * then plays the stop clip. Otherwise the timer mode decides whether time falls, and in the
 * player-affected mode reaching endTime starts the death sequence. Bells fire through bellDelegate
 * as time drops past 75%, 50% and 25%.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimeManager : MonoBehaviour
{
    [SerializeField] private TimerMode timerMode = TimerMode.TimeAffectedByPlayer;
    [SerializeField] private TimeRecupMode recupMode = TimeRecupMode.Reseted;
    [SerializeField] private float startTimeFromNewGame = 1000000f;
    private float pr_currentTimeScale = 1f;
    /// <summary>
    /// Writes are ignored unless the mode is TimeAffectedByPlayer, so the player's scale cannot
    /// change a normal or stopped timer.
    /// </summary>
    public float currentTimeScale
    {
        get 
        { 
            return pr_currentTimeScale; 
        }
        set
        {
            if(timerMode == TimerMode.TimeAffectedByPlayer)
                pr_currentTimeScale = value;
        }
    }


    [SerializeField] private float scaleTime = 2.4f;
    [SerializeField] private float backTimeSpeed = 10f;

    [SerializeField] private AnimationCurve backTimeCurve;

    [SerializeField] AudioClip deathClip;
    [SerializeField] AudioClip backTimeLoopClip;
    [SerializeField] AudioClip stopClip;
    [SerializeField] AudioSource source;

    private float endTime = 0.001f;
    public delegate void BellDelegate(int _bellCount);
    public BellDelegate bellDelegate;

    private float backInTimeValue = 0;
    private bool isDead;
    private float startBackTime;


    public float getScaleTime { get { return scaleTime; } }
    public float getCurrentTime { get { return currentTime; } }
    private float currentTime;
    private int quaterTimePast;

    #region Singleton
    private static TimeManager instance;
    public static TimeManager getInstance
    {
        get
        {
            if (instance == null)
            {
                Debug.Log("Création d'un 'TimeManager' dans la scene");
                instance = new GameObject("TimeManager").AddComponent<TimeManager>();
            }

            return instance;
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Debug.Log("Suprression d'une instance 'TimeManager' car celle ci est déjà présente !");
            Destroy(gameObject);
        }
    }
    #endregion

    void Start()
    {
        // With the defaults, 1000000 × 2.4 gives 2400000 starting units.
        currentTime = startTimeFromNewGame * scaleTime;
        quaterTimePast = 0;
        controller = FindObjectOfType<PlayerController>();
    }

    PlayerController controller;
    void Update()
    {
        // The cheat branch returns early, so no countdown, death check or bell runs while it is
        // held. Time is capped at the starting value.
        if(controller != null && controller.timeCheatPressed)
        {
            float _value = Time.deltaTime * backTimeSpeed;
            currentTime += _value;
            if(currentTime > startTimeFromNewGame * scaleTime)
            {
                currentTime = startTimeFromNewGame * scaleTime;
            }
            return;
        }
        else if (backInTimeValue > 0)
        {
            // The curve input runs from 0 when the rewind begins to 1 when it ends, because
            // InverseLerp maps startBackTime to 0 and 0 to 1.
            float _value = Time.deltaTime * backTimeSpeed * backTimeCurve.Evaluate(Mathf.InverseLerp(startBackTime, 0, backInTimeValue));
            currentTime += _value;
            backInTimeValue -= _value;

            if (backInTimeValue <= 0)
            {
                backInTimeValue = 0;
                if(source != null)
                {
                    source.Stop();
                    source.clip = stopClip;
                    source.loop = false;
                    source.Play();
                }
            }

            return;
        }

        switch (timerMode)
        {
            case TimerMode.TimeStoped:
                return;
            case TimerMode.TimeNormal:
                pr_currentTimeScale = 1;
                currentTime -= Time.deltaTime * scaleTime;
                // Dropping below endTime adds endTime back, so this mode never starts the death
                // sequence.
                if (currentTime < endTime) currentTime += endTime;
                break;
            case TimerMode.TimeAffectedByPlayer:
                currentTime -= Time.deltaTime * pr_currentTimeScale * scaleTime;
                // isDead stops the death sequence from starting more than once, and nothing in
                // this class sets it back to false.
                if (currentTime < endTime && isDead == false)
                {
                    FindObjectOfType<FadeControler>().FadeIn(3f);
                    FindObjectOfType<PlayerInteractor>().enabled = false;
                    isDead = true;
                    FindObjectOfType<Reticle>().ActiveReticle(false);
                    FindObjectOfType<InventoryUI>().gameObject.SetActive(false);

                    FindObjectOfType<MusicManager>().ChooseMusic(deathClip, false);
                    // The coroutine waits out the 3-second fade before running the kill, fade-out,
                    // camera and Party.LoadParty steps.
                    StartCoroutine(DeadCoroutine());
                }
                break;
        }

        // quaterTimePast advances one step per threshold, so each bell fires once until
        // SetLifeTime resets it to 0. A single frame raises at most one bell.
        switch(quaterTimePast)
        {
            case 0:
                if(currentTime <= startTimeFromNewGame * scaleTime * 0.75f)
                {
                    quaterTimePast++;
                    bellDelegate?.Invoke(0);
                }
                break;
            case 1:
                if (currentTime <= startTimeFromNewGame * scaleTime * 0.5f)
                {
                    quaterTimePast++;
                    bellDelegate?.Invoke(1);
                }
                break;
            case 2:
                if (currentTime <= startTimeFromNewGame * scaleTime * 0.25f)
                {
                    quaterTimePast++;
                    bellDelegate?.Invoke(2);
                }
                break;
        }

    }

    IEnumerator DeadCoroutine()
    {
        yield return new WaitForSeconds(3f);

        FindObjectOfType<PlayerMotor>().KillPlayer();
        FindObjectOfType<FadeControler>().FadeOut(0.2f);
        FindObjectOfType<PlayerCameraZoom>().DesactiveCameras();
        FindObjectOfType<DeadBox>()?.ActiveDeadBox();
        FindObjectOfType<Party>().LoadParty();
    }

    public void SetBellCallback(BellDelegate _callback)
    {
        // Callbacks are added with +=, so registering the same method twice makes it run twice per
        // bell.
        bellDelegate += _callback;
    }

    public void SetDecountMode(TimerMode _timerMode)
    {
        timerMode = _timerMode;
    }

    public void SetLifeTime(float _time)
    {
        // Reseted mode rewinds up to exactly _time × scaleTime, while Added mode adds that amount
        // on top. With scaleTime 2.4, _time 100 and currentTime 60, Reseted gives 240 − 60 = 180
        // and Added gives 240. A negative result skips the rewind branch in Update.
        if (recupMode == TimeRecupMode.Reseted)
            backInTimeValue = _time * scaleTime - currentTime;
        else backInTimeValue = _time * scaleTime;

        startBackTime = backInTimeValue;

        quaterTimePast = 0;

        if(source != null)
        {
            source.Stop();
            source.clip = backTimeLoopClip;
            source.loop = true;
            source.Play();
        }
    }

    void OnGUI()
    {
    }

    public enum TimerMode
    {
        TimeStoped,
        TimeNormal,
        TimeAffectedByPlayer
    }

    public enum TimeRecupMode
    {
        Added,
        Reseted
    }
}
