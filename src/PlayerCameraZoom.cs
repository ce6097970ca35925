using UnityEngine;

/// <summary>
/// Sits on the player's camera, a child of the player. Narrows the field of view while the zoom
/// input is held, forwards the doll's distortion to the Distortion effect before the camera, sways
/// the camera with the player's speed when the swaying option is on, and turns the player's cameras
/// off at death.
/// </summary>
[RequireComponent(typeof(Camera))]
public class PlayerCameraZoom : MonoBehaviour
{
    [Header("Zoom")]
    [SerializeField, Tooltip("Champ de vision en zoom")]
    private float zoomedFieldOfView = 30f;
    [SerializeField, Tooltip("Degrés par seconde")]
    private float zoomSpeed = 150f;

    [Header("Swaying")]
    [SerializeField, Tooltip("Amplitude du tanguage (x côté, y hauteur)")]
    private Vector2 swayAmplitude = new Vector2(0.04f, 0.06f);
    [SerializeField, Tooltip("Vitesse du tanguage")]
    private float swayFrequency = 6f;
    [SerializeField, Tooltip("Vitesse de retour au repos")]
    private float swaySmoothing = 4f;

    private Camera cam;
    private Distortion distortion;
    private PlayerController controller;
    private PlayerMotor motor;
    private float normalFieldOfView;

    private float swayTime;
    private float swayIntensity;
    private Vector3 lastSwayOffset = Vector3.zero;

    private bool isZoomed;
    /// <summary>
    /// True while the zoom input is held; PlayerController slows the look meanwhile.
    /// </summary>
    public bool getIsZoomed
    {
        get
        {
            return isZoomed;
        }
    }

    private void Awake()
    {
        cam = GetComponent<Camera>();
        normalFieldOfView = cam.fieldOfView;
        // The effect before the camera is its child.
        distortion = GetComponentInChildren<Distortion>();
    }

    private void Start()
    {
        controller = GetComponentInParent<PlayerController>();
        motor = GetComponentInParent<PlayerMotor>();
    }

    private void Update()
    {
        UpdateZoom();
    }

    /// <summary>
    /// Sway comes after the motor has turned the camera in its Update. Only the position moves,
    /// by the change of offset since last frame, so it adds to whatever else places the camera.
    /// </summary>
    private void LateUpdate()
    {
        UpdateSway();
    }

    private void UpdateZoom()
    {
        isZoomed = controller.zoomPressed;

        float _target = isZoomed ? zoomedFieldOfView : normalFieldOfView;
        cam.fieldOfView = Mathf.MoveTowards(cam.fieldOfView, _target, zoomSpeed * Time.deltaTime);
    }

    private void UpdateSway()
    {
        // Swaying off: the target is 0 and the camera settles back to rest.
        float _targetIntensity = 0f;
        if (Settings.getInstance.getSwaying)
        {
            _targetIntensity = Mathf.Clamp01(motor.getCurrentSpeedRatio);
        }
        swayIntensity = Mathf.MoveTowards(swayIntensity, _targetIntensity, swaySmoothing * Time.deltaTime);

        Vector3 _offset = Vector3.zero;
        if (swayIntensity > 0f)
        {
            // The side sway runs at half the pace of the bob, one step for each side.
            swayTime += Time.deltaTime * swayFrequency;
            _offset = new Vector3(Mathf.Sin(swayTime) * swayAmplitude.x, Mathf.Sin(swayTime * 2f) * swayAmplitude.y, 0f) * swayIntensity;
        }
        else
        {
            swayTime = 0f;
        }

        transform.localPosition += _offset - lastSwayOffset;
        lastSwayOffset = _offset;
    }

    /// <summary>
    /// Called by the doll each frame with its look time times its force; 0 clears the effect.
    /// </summary>
    public void SetDistortion(float _value)
    {
        distortion.setDistortion = _value;
    }

    /// <summary>
    /// Turns every camera under the player off at death, so DeadBox's camera is the one seen.
    /// </summary>
    public void DesactiveCameras()
    {
        foreach (Camera _camera in motor.GetComponentsInChildren<Camera>())
        {
            _camera.enabled = false;
        }
    }
}
