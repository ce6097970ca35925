/*
 * Stages a death sequence: ActiveDeadBox records the death, shows the animator's object, switches
 * to the death camera and plays the sound. EndOfDeadAnimation then opens the death menu.
 */
using UnityEngine;

public class DeadBox : MonoBehaviour
{
    [SerializeField]
    private Camera deadCam;

    [SerializeField]
    private Animator animator;

    [SerializeField]
    private NavigationUIManager uiManager;

    private AudioSource source;

    private void Start()
    {
        source = GetComponent<AudioSource>();
    }

    public void ActiveDeadBox()
    {
        SuccessManager.getInstance.DiedCounter();
        SuccessManager.getInstance.FirstDeathSuccess();
        animator.gameObject.SetActive(true);

        // Integer Random.Range excludes the maximum, so this picks 1, 2 or 3 and plays state "Dead
        // 1", "Dead 2" or "Dead 3".
        int _rnd = Random.Range(1, 4);
        animator.Play("Dead " + _rnd.ToString());

        deadCam.gameObject.SetActive(true);


        source.Play();
    }

    public void EndOfDeadAnimation()
    {
        if(uiManager != null)
        {
            uiManager.DeathMenu();
        }
        else
        {
            Debug.LogWarning("Oublié d'assigner NavigationUIManager dans l'inspector");
        }
    }
}
