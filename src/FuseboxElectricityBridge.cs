/*
 * Turns power on through SaveManager and mirrors its isElectricity flag onto the scene. The fake
 * object and the lit lamp show while powered and the unlit lamp shows while unpowered. The listed
 * locations are made usable only while unpowered. Start subscribes to the power event and applies
 * the current state at once.
 */
using UnityEngine;
using UnityEngine.Events;

public class FuseboxElectricityBridge : MonoBehaviour
{
    [SerializeField]
    GameObject fake;
    [SerializeField]
    GameObject lampOn;
    [SerializeField]
    GameObject lampOff;

    [SerializeField]
    Location[] locations;



    public void StartElectricity()
    {
         SaveManager.getInstance.ActiveElectricity();
    }

    void Start()
    {
        SaveManager.getInstance.onElectricityBack += OnElectricityBack;

        if (SaveManager.getInstance.isElectricity)
        {
            OnElectricityBack();
        }
    }

    void OnElectricityBack()
    {
        fake.SetActive(SaveManager.getInstance.isElectricity);
        lampOn.SetActive(SaveManager.getInstance.isElectricity);
        lampOff.SetActive(!SaveManager.getInstance.isElectricity);

        foreach (Location location in locations)
        {
            location.isInterractable = !SaveManager.getInstance.isElectricity;
        }
    }
}
