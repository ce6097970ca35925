/*
 * Moves the bowl along a chain of BowlCheckPoint targets by turning toward the current one and
 * translating forward at speed each frame. It plays a looping roll clip while moving and a
 * one-shot stop clip when no next point is given. Each reached checkpoint decides what comes next
 * through GetNextCheckPoint, which receives currentTarget by ref, so that call can change the
 * target directly.
 */
using UnityEngine;

public class Bowl : MonoBehaviour
{
    [SerializeField] private float speed = 5;
    [SerializeField] private BowlCheckPoint currentTarget = null;

    private AudioSource source;

    [SerializeField] private AudioClip stopClip;
    [SerializeField] private AudioClip rollClip;

    private bool stopSoundPlayed;

    void Start()
    {
        source = GetComponent<AudioSource>();

        if (currentTarget != null)
        {
            transform.parent = currentTarget.transform;
        }
    }

    
    void Update()
    {
        if (currentTarget == null) return;

        // Within 0.1 units the target counts as reached. Otherwise the bowl keeps heading toward
        // it, and the roll loop is restarted if nothing is playing.
        if (Vector3.Distance(transform.position, currentTarget.getPosition) <= 0.1f)
        {
            // A false result means the route stops here. stopSoundPlayed keeps the stop clip to
            // one play per stop, and rolling again clears it.
            if (!currentTarget.GetNextCheckPoint(ref currentTarget, this))
            {
                if (!stopSoundPlayed)
                {
                    source.Stop();
                    source.loop = false;
                    source.PlayOneShot(stopClip);
                    stopSoundPlayed = true;
                }
                return;
            }
        }
        else
        {
            transform.LookAt(currentTarget.getPosition);

            transform.Translate(Vector3.forward * Time.deltaTime * speed);

            if(!source.isPlaying)
            {
                source.loop = true;
                source.clip = rollClip;
                source.Play();
                stopSoundPlayed = false;
            }
        }
    }

    public void SetTarget(BowlCheckPoint _target)
    {
        currentTarget = _target;

        if(currentTarget != null)
        {
            this.transform.parent = currentTarget.transform;
            // A Placeable on this object is required here. Clearing isInterractable means a bowl
            // that has been given a route no longer responds as a Placeable.
            this.GetComponent<Placeable>().isInterractable = false;
        }
    }
}
