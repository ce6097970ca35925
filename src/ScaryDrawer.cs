/*
 * Lets a drawer open by itself once the player has interacted with it. An interaction sets
 * started. The next time the renderer leaves view, or enters view with the player between 0.5 and
 * 3 units away, TryOpen rolls against probability to switch the Simple2PointsAnimation. started is
 * cleared whether the roll succeeds or not.
 */
using UnityEngine;

public class ScaryDrawer : MonoBehaviour
{
    [SerializeField]
    private float probability = 0.05f;

    private Simple2PointsAnimation anim;

    public bool started;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Simple2PointsAnimation>();
        if(TryGetComponent(out Interractable _interactable))
        {
            // Without an Interractable on this object, started only changes through its public
            // field.
            _interactable.onInterraction.AddListener(SetStarted);
        }
    }

    public void CreateBox()
    {
    }

    void SetStarted()
    {
        started = true;
    }

    void OnBecameVisible()
    {
        if (!started)
            return;

        float dist = Vector3.Distance(transform.position, GameManager.getInstance.getPlayerMotor.transform.position);
        if(dist < 3f && dist >= 0.5f)
        {
            TryOpen();
        }
    }

    void OnBecameInvisible()
    {
        if (!started)
            return;

        TryOpen();
    }

    public void TryOpen()
    {
        if(Random.value < probability)
        {
            anim.GoToSwitchState();
        }
        started = false;
    }
}
