using UnityEngine;

/// <summary>
/// Sits on the player beside PlayerMotor and PlayerController. Casts a ray from the player's camera
/// each frame: the hovered Interractable sets the reticle and gets the click, a looked-at FearEvent
/// counts its gaze. Holds the one Placeable the player carries, and the Examinable being examined.
/// Disabled at death, it casts and clicks nothing.
/// </summary>
public class PlayerInteractor : MonoBehaviour
{
    [Header("Raycast")]
    [SerializeField, Tooltip("Distance maximale d'interaction avec un Interractable")]
    private float interactionDistance = 2.5f;
    [SerializeField, Tooltip("Distance maximale du raycast pour les FearEvent")]
    private float fearEventDistance = 50f;
    [SerializeField, Tooltip("Layers touchés par le raycast ; le premier objet touché cache ceux derrière lui")]
    private LayerMask raycastLayers = Physics.DefaultRaycastLayers;

    [Header("Reticle")]
    [SerializeField, Tooltip("Cherché dans la scene si vide")]
    private Reticle reticle;

    [Header("Inventory")]
    [SerializeField, Tooltip("Point où l'objet porté est tenu ; créé sous la camera si vide")]
    private Transform holdPoint;
    [SerializeField, Tooltip("Position de l'objet porté devant la camera, si holdPoint est vide")]
    private Vector3 holdOffset = new Vector3(0.25f, -0.2f, 0.5f);

    [Header("Examine")]
    [SerializeField, Tooltip("Point où l'objet examiné est tenu ; créé sous la camera si vide")]
    private Transform examinePoint;
    [SerializeField, Tooltip("Position de l'objet examiné devant la camera, si examinePoint est vide")]
    private Vector3 examineOffset = new Vector3(0f, 0f, 0.5f);

    /// <summary>
    /// PlayerMotor turns look input into degrees with this same fixed factor.
    /// </summary>
    private const float inputToDegrees = 0.02f;

    private PlayerController controller;
    private PlayerMotor motor;
    private PlayerLocking playerLocking;

    private Placeable currentPlaceable;
    private Examinable currentExaminable;

    private bool lastMenuPressed;

    /// <summary>
    /// True while an Examinable is held before the camera; PlayerMotor does not pause meanwhile.
    /// </summary>
    public bool isOnExamine { get; private set; }

    /// <summary>
    /// The player's camera, from which the ray is cast and before which things are held.
    /// </summary>
    private Transform getCameraTransform
    {
        get
        {
            if (motor == null) motor = GetComponent<PlayerMotor>();
            return motor != null ? motor.getCameraTransform : transform;
        }
    }

    /// <summary>
    /// Looked up when first needed: SaveManager may hand over a saved item before Start.
    /// </summary>
    private Transform getHoldPoint
    {
        get
        {
            if (holdPoint == null) holdPoint = CreatePoint("HoldPoint", holdOffset);
            return holdPoint;
        }
    }

    private Transform getExaminePoint
    {
        get
        {
            if (examinePoint == null) examinePoint = CreatePoint("ExaminePoint", examineOffset);
            return examinePoint;
        }
    }

    private Reticle getReticle
    {
        get
        {
            if (reticle == null) reticle = FindObjectOfType<Reticle>(true);
            return reticle;
        }
    }

    private void Start()
    {
        controller = GetComponent<PlayerController>();
        motor = GetComponent<PlayerMotor>();
        playerLocking = GetComponent<PlayerLocking>();
    }

    private void Update()
    {
        // PlayerController gives it only on the frame the input goes down.
        bool _interactDown = controller != null && controller.interactPressed;

        bool _menuPressed = controller != null && controller.menuPressed;
        bool _menuReleased = lastMenuPressed && !_menuPressed;
        lastMenuPressed = _menuPressed;

        if (isOnExamine)
        {
            // The menu input ends the examination on release, as PlayerMotor pauses on release: a
            // press that ends it cannot also open the pause menu.
            if (_interactDown || _menuReleased)
                EndExamine();
            else
                RotateExaminedObject();
            return;
        }

        // The pause menu's clicks must not reach the world behind it.
        if (GameManager.getInstance.onPause)
        {
            return;
        }

        Interractable _hovered = null;
        Location _hoveredLocation = null;
        Transform _camera = getCameraTransform;

        if (Physics.Raycast(_camera.position, _camera.forward, out RaycastHit _hit, Mathf.Max(interactionDistance, fearEventDistance), raycastLayers))
        {
            // FearEvent puts itself and its children on layer 10, so the collider may be a child.
            FearEvent _fearEvent = _hit.collider.GetComponentInParent<FearEvent>();
            if (_fearEvent != null)
            {
                _fearEvent.OnRaycast(_hit.distance);
            }

            if (_hit.distance <= interactionDistance)
            {
                Interractable _interractable = _hit.collider.GetComponent<Interractable>();
                if (_interractable != null && _interractable.isInterractable && CanUse(_interractable))
                {
                    _hovered = _interractable;
                    _hoveredLocation = _interractable as Location;
                }
            }
        }

        if (_hovered != null)
        {
            // A matching Location moves and outlines the held Placeable here.
            _hovered.InterractionWithPlayerRaycast(this);
            SetReticle(_hovered.GetReticle());
        }
        else
        {
            SetReticle(Reticle.ReticleState.Default);
        }

        // The ray left the Location that shows the held Placeable: it goes back to the hand.
        if (currentPlaceable != null && currentPlaceable.transform.parent != getHoldPoint)
        {
            if (_hoveredLocation == null || currentPlaceable.transform.parent != _hoveredLocation.transform)
            {
                PutInHand(currentPlaceable);
            }
        }

        if (_interactDown && _hovered != null)
        {
            _hovered.InterractionWithPlayerClick(this);
        }
    }

    /// <summary>
    /// While the hands are full, another Placeable or PlaceableItem cannot be picked up, so it is
    /// not hovered either. A Placeable that can no longer be picked up can still be clicked.
    /// </summary>
    private bool CanUse(Interractable _interractable)
    {
        if (currentPlaceable == null)
            return true;

        if (_interractable is PlaceableItem)
            return false;

        if (_interractable is Placeable _placeable && _placeable.isPickable)
            return false;

        return true;
    }

    private void SetReticle(Reticle.ReticleState _state)
    {
        Reticle _reticle = getReticle;
        if (_reticle != null)
            _reticle.setReticleState = _state;
    }

    #region Inventory
    /// <summary>
    /// Holds _placeable before the camera, its collider off and its shadows hidden, until a
    /// Location takes it (Location.DropPlaceableOnLocation turns both back on). A Placeable already
    /// held, as when a save gives back more than one, is left where it is, pickable again.
    /// </summary>
    public void AddPlaceableInInventory(Placeable _placeable)
    {
        if (_placeable == null)
            return;

        if (currentPlaceable != null && currentPlaceable != _placeable)
        {
            Debug.LogWarning("Les mains sont déjà pleines : " + currentPlaceable.name + " est laissé sur place");
            LeaveInPlace(currentPlaceable);
        }

        currentPlaceable = _placeable;

        Collider _collider = _placeable.GetComponent<Collider>();
        if (_collider != null)
            _collider.enabled = false;
        _placeable.HideShadows(true);

        PutInHand(_placeable);
    }

    /// <summary>
    /// The Placeable held, or null when the hands are empty.
    /// </summary>
    public Placeable GetCurrentPlaceableInInventory()
    {
        return currentPlaceable;
    }

    /// <summary>
    /// Empties the hands once a Location has taken the held Placeable.
    /// </summary>
    public void SetStockedObjectToNull()
    {
        currentPlaceable = null;
    }

    private void PutInHand(Placeable _placeable)
    {
        _placeable.transform.parent = getHoldPoint;
        _placeable.transform.localPosition = Vector3.zero;
        _placeable.transform.localRotation = Quaternion.identity;
        _placeable.SetOutline(Placeable.OutlineType.Disable);
    }

    private void LeaveInPlace(Placeable _placeable)
    {
        _placeable.transform.parent = null;
        Collider _collider = _placeable.GetComponent<Collider>();
        if (_collider != null)
            _collider.enabled = true;
        _placeable.SetOutline(Placeable.OutlineType.Disable);
        _placeable.HideShadows(false);
    }
    #endregion

    #region Examine
    /// <summary>
    /// Holds _examinable before the camera, keeping its rotation, and stops the player moving
    /// until interact or menu input ends it.
    /// </summary>
    public void SetObjectToExamine(Examinable _examinable)
    {
        if (_examinable == null || isOnExamine)
            return;

        currentExaminable = _examinable;
        isOnExamine = true;

        _examinable.transform.parent = getExaminePoint;
        _examinable.transform.localPosition = Vector3.zero;

        if (playerLocking != null)
        {
            playerLocking.locked = false;
            // Unlocking the player frees the cursor too; the look input turns the object, so the
            // cursor stays locked and hidden.
            GameManager.getInstance.LockMouseCursor(true);
        }

        SetReticle(Reticle.ReticleState.Default);
    }

    /// <summary>
    /// Look input in degrees (as PlayerMotor turns it) times the examine sensitivity per second:
    /// yaw around the camera's up, pitch around its right.
    /// </summary>
    private void RotateExaminedObject()
    {
        if (currentExaminable == null || controller == null)
            return;

        float _factor = inputToDegrees * Settings.getInstance.getExamineRotationSensitivity * Time.deltaTime;
        Transform _camera = getCameraTransform;
        Transform _object = currentExaminable.transform;

        _object.RotateAround(_object.position, _camera.up, -controller.rotationY * _factor);
        _object.RotateAround(_object.position, _camera.right, -controller.rotationX * _factor);
    }

    private void EndExamine()
    {
        if (currentExaminable != null)
            currentExaminable.ResetToOrigin();

        currentExaminable = null;
        isOnExamine = false;

        if (playerLocking != null)
            playerLocking.locked = true;
    }
    #endregion

    /// <summary>
    /// Hides the reticle (pause) or shows it again.
    /// </summary>
    public void HideReticle(bool _hide)
    {
        Reticle _reticle = getReticle;
        if (_reticle != null)
            _reticle.ActiveReticle(!_hide);
    }

    private Transform CreatePoint(string _name, Vector3 _localPosition)
    {
        Transform _point = new GameObject(_name).transform;
        _point.parent = getCameraTransform;
        _point.localPosition = _localPosition;
        _point.localRotation = Quaternion.identity;
        return _point;
    }
}
