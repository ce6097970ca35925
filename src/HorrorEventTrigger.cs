/*
 * Trigger that logs a message chosen by CurrentEvent whenever something enters it. Awake assigns
 * layer 12 through Util.AssingLayer, the same number OnlyPlayerTrigger uses.
 */
using UnityEngine;

public class HorrorEventTrigger : MonoBehaviour
{
    public enum HorrorEvent
    {
        Shadow,
        Mirror,
        Scream,
        FootstepsSound,
        Sighs
    }

   

    /// <summary>
    /// The field: target serializes the auto-property's backing field, so the event can be chosen
    /// in the Inspector.
    /// </summary>
    [field: SerializeField]
    public HorrorEvent CurrentEvent { get; set; } 

    private void Awake()
    {
        Util.AssingLayer(gameObject, 12, true);
    }

    private void Update()
    {
        
       
    }

    /// <summary>
    /// The entering collider is not inspected, and each entry logs once for the selected event.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        switch (CurrentEvent)
        {
            case HorrorEvent.Shadow:
                Debug.Log("animation de l'ombre qui passe");
                break;
            case HorrorEvent.Mirror:
                Debug.Log("animation du reflet dans le miroir");
                break;
            case HorrorEvent.Scream:
                Debug.Log("son d'un cri");
                break;
            case HorrorEvent.FootstepsSound:
                Debug.Log("son de bruits de pas");
                break;
            case HorrorEvent.Sighs:
                Debug.Log("son de soupirs");
                break;
        }
      

       
    }

}
