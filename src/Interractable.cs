using UnityEngine;
using UnityEngine.Events;
/// <summary>
/// Base for anything the player's raycast can hover or click; the collider is what the raycast
/// hits.
/// </summary>
[RequireComponent(typeof(Collider))]
public class Interractable : MonoBehaviour
{
    [SerializeField]
    [Tooltip("Commencer en état interractable")]
    protected bool startOnInteractable = true;
    [SerializeField]
    protected Reticle.ReticleState reticle = Reticle.ReticleState.Interact;

    [SerializeField]
    [Tooltip("Liste des fonctions de scripts appelé lors d'une interaction avec le player")]
    public UnityEvent onInterraction;
    [SerializeField]
    [Tooltip("Liste des fonctions de scripts appelé lorsque le raycast d'interaction du player entre en contact")]
    private UnityEvent onRaycasted;

    private bool pr_isInterractable = true;
    /// <summary>
    /// Stat that disable or enable the interacion of this.
    /// true for normal interaction
    /// false for no interaction
    /// </summary>
    public bool isInterractable
    {
        get
        {
            return pr_isInterractable;
        }
        set
        {
            // Layer 11 marks the object as interactable and layer 7 as not; the setter always
            // reassigns the layer, even if unchanged.
            if (value)
            {
                Util.AssingLayer(gameObject, 11, true);
            } else
            {
                Util.AssingLayer(gameObject, 7, true);
            }
            pr_isInterractable = value;
        }
    }

    /// <summary>
    /// Subclasses extend Setup rather than Awake, so the layer is set before any subclass setup
    /// runs.
    /// </summary>
    private void Awake()
    {
        isInterractable = startOnInteractable;
        Setup();
    }
    protected virtual void Setup()
    {

    }

    /// <summary>
    /// Call this when the player use his interacting raycast on this
    /// </summary>
    /// <param name="_player"></param>
    public virtual void InterractionWithPlayerClick(PlayerInteractor _player)
    {
        if (onInterraction != null)
            onInterraction.Invoke();
    }

    /// <summary>
    /// Call this when the commun player raycast collide on something
    /// </summary>
    /// <param name="_player"></param>
    public virtual void InterractionWithPlayerRaycast(PlayerInteractor _player)
    {
        if (onRaycasted != null)
            onRaycasted.Invoke();
    }

    /// <summary>
    /// Return this reticle type
    /// </summary>
    /// <returns></returns>
    public virtual Reticle.ReticleState GetReticle()
    {
        return reticle;
    }
}
