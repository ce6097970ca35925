/*
 * Fires onSuccesEvent when Verify finds a placeable linked to both location A and location B;
 * otherwise Verify does nothing.
 */
using UnityEngine;
using UnityEngine.Events;

public class SecretK7Door : MonoBehaviour
{
    [SerializeField]
    private Location A;
    [SerializeField]
    private Location B;

    [SerializeField]
    private UnityEvent onSuccesEvent;


    
    public void Verify()
    {
        if (A.currentPlaceableLinked != null && B.currentPlaceableLinked != null)
        {
            onSuccesEvent?.Invoke();
        }
    }
}
