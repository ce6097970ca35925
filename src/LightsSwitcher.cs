/*
 * Switches a group of objects on or off together; objects carrying LightOnOff are routed through
 * it so its electricity rule applies, others are activated directly.
 */
using UnityEngine;

public class LightsSwitcher : MonoBehaviour
{
    [SerializeField] private GameObject[] lights;

    [SerializeField]
    private bool startOnOnState = true;
    /// <summary>
    /// Holds the last state requested, not whether any light is actually lit.
    /// </summary>
    public bool currentLightIsOn{get; private set;}

    private void Start()
    {
        if(lights.Length == 0)
            Debug.LogWarning("Il n'y a aucune lights dans la liste.");


        // An empty list only produces a warning; the state flag is still set.
        if(startOnOnState)
            ToOnState();
        else 
            ToOffState();
    }

    private void Update()
    {
        
    }

    /// <summary>
    /// Toggles based on the stored flag, not on the objects' current state.
    /// </summary>
    public void SwitchState()
    {
        if(currentLightIsOn)
            ToOffState();
        else
            ToOnState();
    }

    public void ToOnState()
    {
        for (int i = 0; i < lights.Length; i++)
        {
            if (lights[i].TryGetComponent(out LightOnOff script))
                script.SwitchToOn();
            else
                lights[i].SetActive(true);
        }        

        currentLightIsOn = true;
    }
    public void ToOffState()
    {
        for (int i = 0; i < lights.Length; i++)
        {
            if (lights[i].TryGetComponent(out LightOnOff script))
                script.SwitchToOff();
            else
                lights[i].SetActive(false);
        }
        currentLightIsOn = false;
    }
}
