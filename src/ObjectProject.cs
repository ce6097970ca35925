/*
 * Throws a Rigidbody once. Projection, called by others or by Start when playOnAwake is set, only
 * records a request. The next FixedUpdate then makes the body non-kinematic and applies one
 * impulse of force along the normalized direction. The first collision after a request turns
 * gravity on if useGravity is set, spawns a SpawningSound that plays blockSoundData, and invokes
 * onCollideEvent.
 */
using UnityEngine;
using UnityEngine.Events;

public class ObjectProject : MonoBehaviour
{
    [SerializeField]
    private Vector3 direction;
    [SerializeField]
    private float force = 200f;
    [Space]
    [SerializeField]
    private bool useGravity = true;

    [Space]
    [SerializeField]
    private SpawningSound prefab;
    [SerializeField]
    private SoundData blockSoundData;

    [Space]
    [SerializeField]
    private UnityEvent onCollideEvent;

    [Space]
    [SerializeField]
    private bool playOnAwake;

    private bool haveMakeProjection;
    private bool makeProjection;

    private bool soundPlayed;

    private Rigidbody rb;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        if(playOnAwake)
            Projection();
    }

    public void Projection()
    {
        makeProjection = true;
    }

    void FixedUpdate()
    {
        // haveMakeProjection keeps the impulse to one, even if Projection is called again.
        if (!haveMakeProjection && makeProjection)
        {
            haveMakeProjection = true;

            rb.isKinematic = false;
            rb.AddForce(direction.normalized * force, ForceMode.Impulse);
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawLine(transform.position, transform.position + (direction.normalized * 10f));
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Contacts before any projection request are ignored. soundPlayed then limits the
        // collision response to the first qualifying hit.
        if (!makeProjection)
            return;

        if (soundPlayed)
            return;

        if(useGravity)
            rb.useGravity = true;

        soundPlayed = true;
        if(prefab != null)
            Instantiate(prefab, transform.position, Quaternion.identity).Play(blockSoundData, transform.position, 1f);

        onCollideEvent?.Invoke();
    }
}
