/*
 * Holds an Animator found on the same object in Start; Stop freezes that Animator and then
 * deactivates the whole GameObject.
 */
using UnityEngine;

public class DollTest : MonoBehaviour
{
    private Animator animator;
    [SerializeField] private AudioClip[] clips;
    private void Start()
    {
        animator = GetComponent<Animator>(); 
    }

    public void PlaySound()
    {

    }

    public void Stop()
    {
        animator.enabled = false;
        gameObject.SetActive(false);
    }
}
