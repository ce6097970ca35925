/*
 * Object the player can carry and place on a Location with a matching linkedId. Setup adds a
 * disabled white Outline and caches child renderers. While isPickable holds, a click or
 * AddFromSave pulls the object off any parent Location and into the player's inventory;
 * SetToResolved ends that for good. Location drives SetOutline and HideShadows during preview and
 * placement.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class Placeable : Interractable
{
    public enum OutlineType
    {
        Disable,
        White,
        Red
    }

    /// <summary>
    /// Created in Setup, so SetOutline needs Awake to have run first.
    /// </summary>
    private Outline outline;

    [HideInInspector]
    public bool isPickable { get; private set; }
    [SerializeField]
    [Tooltip("Seul un object 'Location' avec un 'linkedId' égale à 'id' pourra être utilisé comme emplacement pour ce 'Placeable'")]
    private string id;
    [SerializeField]
    [Tooltip("Id secondaire utilisé pour la comparaison de 'Placeable' et 'Location' similaires")]
    private string subId;

    [SerializeField]
    private Sprite sprite;
    public string getId { get { return id; } }
    public string getSubId { get { return subId; } }
    public Sprite getSprite { get { return sprite; } }

    /// <summary>
    /// Cached once in Setup; renderers added as children later are not affected by HideShadows.
    /// </summary>
    private Renderer[] rends;

    protected override void Setup()
    {
        base.Setup();
        outline = gameObject.AddComponent<Outline>();
        outline.OutlineColor = Color.white;
        outline.OutlineMode = Outline.Mode.OutlineVisible;
        outline.OutlineWidth = 5f;
        outline.enabled = false;
        rends = GetComponentsInChildren<Renderer>();

        isPickable = true;
    }

    /// <summary>
    /// Sets isPickable to false, that disable the pickable if you interact with it
    /// </summary>
    public void SetToResolved()
    {
        isPickable = false;
    }
    /// <summary>
    /// Disable leaves the last colour in place; White and Red set the colour before enabling.
    /// </summary>
    public void SetOutline(OutlineType _type)
    {
        switch (_type)
        {
            case OutlineType.Disable:
                outline.enabled = false;
                break;
            case OutlineType.White:
                outline.OutlineColor = Color.white;
                outline.enabled = true;
                break;
            case OutlineType.Red:
                outline.OutlineColor = Color.red;
                outline.enabled = true;
                break;
        }
    }

    /// <summary>
    /// Showing shadows uses TwoSided rather than On.
    /// </summary>
    public void HideShadows(bool _hide)
    {
        for(int i = 0; i < rends.Length; i++)
        {
            if (_hide)
                rends[i].shadowCastingMode = ShadowCastingMode.Off;
            else
                rends[i].shadowCastingMode = ShadowCastingMode.TwoSided;
        }
    }

    public override void InterractionWithPlayerClick(PlayerInteractor _player)
    {
        base.InterractionWithPlayerClick(_player);
        if (isPickable)
        {
            // The parent Location is looked up before unparenting, since afterwards it would no
            // longer be an ancestor.
            var currentLocation = GetComponentInParent<Location>();
            transform.parent = null;
            if(currentLocation != null)
                currentLocation.ReleasePlaceableOnLocation();

            _player.AddPlaceableInInventory(this);
        }
    }
    /// <summary>
    /// Same as a click but without base.InterractionWithPlayerClick, so onInterraction is not
    /// invoked.
    /// </summary>
    public void AddFromSave(PlayerInteractor _player)
    {
        if(isPickable)
        {
            var currentLocation = GetComponentInParent<Location>();
            transform.parent = null;
            if (currentLocation != null)
                currentLocation.ReleasePlaceableOnLocation();

            _player.AddPlaceableInInventory(this);
        }    
    }






}
