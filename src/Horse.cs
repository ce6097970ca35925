/*
 * Slows an Animator step by step. It starts at animationStartSpeed, and each EndOfAnimation call
 * lowers the speed by decrementStartSpeed. The speed is clamped at zero, so the animation ends up
 * stopped.
 */
using UnityEngine;

public class Horse : MonoBehaviour
{
    [SerializeField]
    private float animationStartSpeed = 1f;
    [SerializeField]
    private float decrementStartSpeed = 0.1f;

    private Animator animator;

    void Start()
    {
        animator = GetComponent<Animator>();
        animator.speed = animationStartSpeed;
    }

    void Update()
    {

    }

    public void EndOfAnimation()
    {
        if (animator.speed > 0f)
        {
            animator.speed -= decrementStartSpeed;
            if (animator.speed <= 0f)
                animator.speed = 0f;
        }
    }
}
