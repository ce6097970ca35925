/*
 * Shows either an on or an off object, the on one only while SaveManager reports electricity, and
 * remembers the requested state so the electricity-back event can reapply it.
 */
using UnityEngine;

public class LightOnOff : MonoBehaviour
{
    [SerializeField]
    private GameObject on;
    [SerializeField]
    private GameObject off;
    private bool isOnOnState;

    private void Start()
    {
        SaveManager.getInstance.onElectricityBack += ElectricityDelegate;
        if (SaveManager.getInstance.isElectricity)
            ElectricityDelegate();
    }
    public void SwitchLightState() => SetToOn(!isOnOnState);
    public void SwitchToOn() => SetToOn(true);
    public void SwitchToOff() => SetToOn(false);
    public void SetToOn(bool _toOn)
    {
        // Stored even when missing electricity keeps the on object hidden.
        isOnOnState = _toOn;
        if(SaveManager.getInstance.isElectricity && _toOn)
            on.SetActive(true);
        else
            on.SetActive(false);

        off.SetActive(!on.activeSelf);
    }

    private void ElectricityDelegate() => SetToOn(isOnOnState);
}
