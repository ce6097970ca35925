/*
 * Handles first-person player movement. Update first handles pause, then, only while
 * PlayerLocking.locked is true, checks the ground, picks walk, run or crouch from input, drives
 * the global time scale from speed, and turns body and camera. It also builds the move direction
 * that FixedUpdate applies through the Rigidbody. The ground hit supplies the physic material for
 * footstep sounds, Room triggers fill currentRoomA and currentRoomB for OnGUI, and the Rumble
 * overloads pass settings on to Rumbler.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering;
using UnityEngine.UI;

[RequireComponent(typeof(PlayerController))]
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(Animator))]
public class PlayerMotor : MonoBehaviour
{
    public enum MovementState
    {
        ON_WALKING,
        ON_RUNNING,
        ON_CROUCHING
    }
    /// <summary>
    /// Etat de mouvement actuel
    /// </summary>
    [field: SerializeField,HideInInspector]
    public MovementState movementState { get; private set; }

    public float getCurrentSpeed
    {
        get
        {
            if (movementState == MovementState.ON_RUNNING)
            {
                return runSpeed;
            }
            else if (movementState == MovementState.ON_CROUCHING)
            {
                return crouchSpeed;
            }
            else
            {
                return normalSpeed;
            }
        }
    }
    public float getCurrentSpeedMovement
    {
        get
        {
            return moveAxis.magnitude * getCurrentSpeed;
        }
    }
    public float getCurrentSpeedRatio
    {
        get
        {
            // Fraction of run speed. With the default speeds, full stick while crouching gives 2 /
            // 8 = 0.25 and full running gives 1.
            return getCurrentSpeedMovement / runSpeed;
        }
    }

    public float getVelocity
    {
        get
        {
            return currentVelocity;
        }
    }

    [SerializeField,Tooltip("Camera")]
    private GameObject cameras;
    [SerializeField,Tooltip("Vitesse de déplacement par defaut")]
    private float normalSpeed = 0.2f;
    [SerializeField, Tooltip("Vitesse de déplacement en course ( vitesse max )")]
    private float runSpeed = 8f;
    [SerializeField, Tooltip("Vitesse de déplacement accroupi")]
    private float crouchSpeed = 2f;

    [SerializeField]
    [Tooltip("Layers de sols , réinitialise le saut")]
    private LayerMask groundMask;
    [SerializeField]
    [Tooltip("Distance du point de contact du sol")]
    private float groundRaycastDistance = 1f;
    [SerializeField]
    private GameObject candleLightInHand;
    [SerializeField] private Animator armAnimator;
    [SerializeField] private bool beginWhitLightOff;
    private AudioSource source;

    private Vector3 lastVelocity = Vector3.zero;

    [SerializeField]
    private float velocityOnTimeFactor = .4f;

    private float currentVelocity;
    /// <summary>
    /// Displacement per physics step. It is recomputed only on the ground, so in the air the last
    /// step repeats and the player keeps drifting in a straight line.
    /// </summary>
    private Vector3 lastMoveAxis = Vector3.zero;
    private bool isOnGround;
    public Transform getCameraTransform
    {
        get
        {
            return cameras.transform;
        }
    }
    private PhysicMaterial currentPhysicalMaterial;


    public Room currentRoomA;
    public Room currentRoomB;

    //Input
    bool lightOnPress;
    bool pausePress;
    float zCamera;

    // Components

    Rumbler rumbler;
    PlayerController controller;
    Rigidbody rb;
    Animator animator;
    PlayerLocking playerLocking;
    PlayerInteractor playerInteractor;

    float currentRotX;
    Vector3 moveAxis;

    private void Awake()
    {
        rumbler  = GetComponent<Rumbler>();
    }


    private void Start()
    {
        controller = GetComponent<PlayerController>();
        rb = GetComponent<Rigidbody>();
        animator = GetComponent<Animator>();
        playerLocking = GetComponent<PlayerLocking>();
        source = GetComponent<AudioSource>();
        playerInteractor = GetComponent<PlayerInteractor>();


        rb.freezeRotation = true;

        // Turns off the scene's main camera object at start.
        if (Camera.main != null)
        {
            Camera.main.gameObject.SetActive(false);
        }

        SetDefault();

        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;

        Time.timeScale = 1;

        SaveManager.getInstance.onElectricityBack += OnElectricityBack;
        // The candle is shown while there is no electricity and hidden once onElectricityBack
        // fires; beginWhitLightOff hides it in any case.
        if (!SaveManager.getInstance.isElectricity)
        {
            HideCandle(false);
        }
        else
        {
            HideCandle(true);
        }

        if(beginWhitLightOff)
        {
            ForceToHideCandle();
        }
    }

    public void OnElectricityBack()
    {
        HideCandle(true);
    }

    public void SetDefault()
    {
        movementState = MovementState.ON_WALKING;
    }

    private void Update()
    {
        // Pause logic
        if(!playerInteractor.isOnExamine)
        {
            // Pause toggles when the menu button is released, not while it is held, and never
            // while examining.
            if (controller.menuPressed)
            {
                pausePress = true;
            }
            else
            {
                if (pausePress == true)
                {
                    pausePress = false;
                    GameManager.getInstance.onPause = !GameManager.getInstance.onPause;
                }
            }
        }


        // While paused nothing below runs, so movement, rotation and the time scale are left as
        // they were.
        if (GameManager.getInstance.onPause)
        {
            return;
        }


        // Rigid body update
        animator.speed = playerLocking.locked? 1 : 0;
        // When locked is false the animator is frozen at speed 0, movement is zeroed and the rest
        // is skipped.
        if (!playerLocking.locked)
        {
            moveAxis = new Vector3();
            animator.SetFloat("speed", 0f);
            return;
        }

        bool groundCheck = GroundCheck();

        // After an airborne frame, isOnGround is forced true so PlayWalkingSound's guard passes,
        // for example on landing. The fresh ground check then overwrites it.
        if(!isOnGround)
        {
            isOnGround = true;
            PlayWalkingSound();
        }
        isOnGround = groundCheck;

        UpdateCrouchAndJump();

        // Speed drives the game's time scale: full-stick running gives 8 * 1 * 0.4 = 3.2 and
        // standing still gives 0. moveAxis is rebuilt only afterwards, so this uses the previous
        // frame's direction.
        float timeScale = getCurrentSpeed * moveAxis.magnitude * velocityOnTimeFactor;

        TimeManager.getInstance.currentTimeScale = timeScale;

        UpdateRotation();

        // Actualiser le sens de déplacement
        moveAxis = transform.right * controller.axisInput.x + transform.forward * controller.axisInput.y;

        animator.SetFloat("speed", getCurrentSpeedMovement);
    }

    void UpdateRotation()
    {
        // Input is scaled by 0.02 each frame. Yaw turns the Rigidbody, while pitch turns only the
        // camera and is clamped to plus or minus 90 degrees so the view cannot flip over.
        rb.rotation = rb.rotation * Quaternion.Euler(new Vector3(0f, controller.rotationY, 0f) * 0.02f);

        currentRotX += controller.rotationX * 0.02f;
        currentRotX = Mathf.Clamp(currentRotX, -90f, 90f);

        cameras.transform.localRotation = Quaternion.Euler(currentRotX, 0f, zCamera);
    }

    void UpdateCrouchAndJump()
    {
        // Crouch wins over run: when both are held the state stays crouching.
        if(controller.crouchPressed)
        {
            animator.SetBool("crouch", true);
            movementState = MovementState.ON_CROUCHING;
            return;
        }
        else
        {
            animator.SetBool("crouch", false);
        }

        if (controller.runPressed)
        {
            movementState = MovementState.ON_RUNNING;
        }
        else
        {
            movementState = MovementState.ON_WALKING;
        }

    }

    bool GroundCheck()
    {
        // Casts a sphere of radius 0.2 downward from 0.4 above the pivot, up to
        // groundRaycastDistance, on groundMask only. The hit collider's material selects footstep
        // sounds and is null when airborne.
        if (Physics.SphereCast(new Ray(transform.position + new Vector3(0,.4f,0), -Vector3.up), .2f, out RaycastHit hit, groundRaycastDistance, groundMask))
        {
            currentPhysicalMaterial = hit.collider.material;
            return true;
        }

        currentPhysicalMaterial = null;

        return false;
    }

    public void PlayWalkingSound()
    {

        if(isOnGround)
        {
            StepSounds.getInstance.FindSounds(currentPhysicalMaterial, getCurrentSpeedRatio, movementState, source); 
        }
    }

    public void HideCandle(bool _hide)
    {
        candleLightInHand?.SetActive(!_hide);
    }

    public void ForceToHideCandle()
    {
        candleLightInHand?.SetActive(false);
    }

    private void FixedUpdate()
    {
        if(!playerLocking.locked)
        {
            return;
        }

        // Skips steps with a very large unscaled delta, since the step size grows with it and
        // would jump the player far.
        if (Time.fixedUnscaledDeltaTime > 0.5f)
        {
            return;
        }

        if (isOnGround)
        {
            rb.velocity = new Vector3(0, 0, 0);
            // Uses unscaled time so the step ignores the time scale set in Update; walking at 0.2
            // with a 0.02 s step moves 0.004 units.
            lastMoveAxis = moveAxis * getCurrentSpeed * Time.fixedUnscaledDeltaTime;
        }

        rb.MovePosition(rb.position + lastMoveAxis);
    }

    public void KillPlayer()
    {
        // Clearing locked stops FixedUpdate movement; disabling the component stops Update.
        playerLocking.locked = false;
        enabled = false;
        HideCandle(true);
    }

    public void SetZCamera(float _value)
    {
        // Maps a 0 to 1 value onto a full turn of camera roll; for example, 0.25 gives 90 degrees.
        zCamera = _value * 360f;
    }

    private void OnGUI()
    {
        // Debug overlay listing the rooms the player is currently inside.
        GUILayout.BeginArea(new Rect(10, 300, 150, 300));
            GUILayout.BeginVertical();
            if (currentRoomA != null)
            {
                GUILayout.Label("Room A : " + currentRoomA.name);

            }
        if (currentRoomB != null)
        {
            GUILayout.Label("Room B : " + currentRoomB.name);

        }
        GUILayout.EndVertical();
        GUILayout.EndArea();
    }

    public void Rumble(ConstantRumbleAdjustment constant)
    {
        rumbler.RumbleConstant(constant.lowFrequency, constant.highFrequency, constant.totalDuration);
    }

    public void Rumble(PulseRumbleAdjustment pulse)
    {
        rumbler.RumblePulse(pulse.lowFrequency, pulse.highFrequency, pulse.pulseInterval, pulse.totalDuration);
    }

    public void Rumble(LinearRumbleAdjustment linear)
    {
        rumbler.RumbleLinear(linear.lowFrequencyStart,
                             linear.lowFrequencyEnd,
                             linear.highFrequencyStart,
                             linear.highFrequencyEnd,
                             linear.totalDuration);
    }
}
