/*
 * Spawns a ball as a child of pointOfBall and plays the "give" animation, so the ball follows that
 * point. EnfOfanim then detaches the most recently spawned ball so it stays where the animation
 * left it.
 */
using UnityEngine;

public class BawlDistributor : MonoBehaviour
{
    [SerializeField]
    Placeable ballPrefab;

    [SerializeField]
    Transform pointOfBall;


    Animator animator;

    Placeable spawnBall;

    AudioSource source;

    void Awake()
    {
        animator = GetComponent<Animator>();
        source = GetComponent<AudioSource>();
    }


    public void EnfOfanim()
    {
        if (spawnBall != null)
        {
            spawnBall.transform.parent = null;
        }
    }

    public void PlaySound()
    {
        source.Play();
    }

    public void SpawnBall()
    {
        spawnBall = Instantiate(ballPrefab, pointOfBall);
        animator.Play("give");
    }
}
