/*
 * Invokes onTimeEvent timeBeforeCall seconds after each enable, then disables this component. If
 * destroyAfterUse is set, it also destroys the GameObject two seconds later; re-enabling starts a
 * fresh wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class OnTimeCaller : MonoBehaviour
{
    [SerializeField] private float timeBeforeCall;
    [SerializeField] private UnityEvent onTimeEvent;
    [SerializeField] private bool destroyAfterUse;

    private IEnumerator OnTimeCoroutine(float _time)
    {
        yield return new WaitForSeconds(_time);
        onTimeEvent?.Invoke();
        enabled = false;

        if (destroyAfterUse)
        {
            Destroy(gameObject, 2f);
        }
    }
    private void OnEnable()
    {
        StartCoroutine(OnTimeCoroutine(timeBeforeCall));
    }
}
