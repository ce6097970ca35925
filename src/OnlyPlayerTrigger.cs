/*
 * Forwards trigger enter, stay and exit callbacks to Inspector events. In Start it turns every
 * collider on the object into a trigger and assigns layer 12 through Util.AssingLayer.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(Collider))]
public class OnlyPlayerTrigger : MonoBehaviour
{
    private Collider coll;
    /// <summary>
    /// The same layer number that HorrorEventTrigger assigns.
    /// </summary>
    private readonly int onlyPlayerTriggerLayer = 12;

    [SerializeField]
    [Tooltip("Events appelé lors de l'entré dans le trigger")]
    private UnityEvent onTriggerEnter;
    [SerializeField]
    [Tooltip("Events appelé lors de la sortie du trigger")]
    private UnityEvent onTriggerExit;
    [SerializeField]
    [Tooltip("Events appelé pendant qu'on est dans le trigger")]
    private UnityEvent onTriggerStay;

    private void Start()
    {
        coll = GetComponent<Collider>();
        coll.isTrigger = true;

        foreach (var c in GetComponents<Collider>())
            c.isTrigger = true;

        Util.AssingLayer(gameObject, onlyPlayerTriggerLayer, false);
    }

    /// <summary>
    /// The entering collider is not checked here.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (onTriggerEnter != null)
            onTriggerEnter.Invoke();
    }
    private void OnTriggerExit(Collider other)
    {
        if (onTriggerExit != null)
            onTriggerExit.Invoke();
    }
    /// <summary>
    /// Unity calls this every physics step while a collider stays inside, so onTriggerStay fires
    /// repeatedly.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (onTriggerStay != null)
            onTriggerStay.Invoke();
    }

}
