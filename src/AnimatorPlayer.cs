/*
 * Sets a named bool parameter on the Animator cached in Awake to true or to false.
 */
using UnityEngine;

public class AnimatorPlayer : MonoBehaviour
{
    private Animator animator;
    
    void Awake()
    {
        animator = GetComponent<Animator>();

    }

    public void SetBoolToOn(string _id)
    {
        animator.SetBool(_id, true);
    }

    public void SetBoolToOff(string _id)
    {
        animator.SetBool(_id, false);
    }
}
