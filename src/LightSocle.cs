/*
 * A light that, for a given time, either glows itself or makes the object placed on its Location
 * glow. LightOn plays the sound, sets the emission colour, locks the location and schedules
 * LightOff, which blacks the emission out and unlocks the location.
 */
using System.Collections;
using UnityEngine;

public class LightSocle : MonoBehaviour
{
    Renderer rend;

    Location location;
    AudioSource source;

    void Start()
    {
        rend = GetComponent<Renderer>();
        source = GetComponent<AudioSource>();

        if (rend != null)
        {
            // Material slot 1 carries the emission here and in every later colour change.
            rend.materials[1].EnableKeyword("_EMISSION");
        }

        DynamicGI.UpdateEnvironment();

        location = GetComponent<Location>();
    }

    IEnumerator LightOff(float _time)
    {
        yield return new WaitForSeconds(_time);
        if (location != null && location.currentPlaceableLinked != null)
        {
            location.isInterractable = true;

            Renderer rendPlaceable = location.currentPlaceableLinked.GetComponent<Renderer>();
            rendPlaceable.materials[1].EnableKeyword("_EMISSION");
            rendPlaceable.materials[1].SetColor("_EmissionColor", Color.black);
        }
        else if (rend != null)
        {
            rend.materials[1].SetColor("_EmissionColor", Color.black);
        }

    }

    public bool LightOn(float _time)
    {
        // The sound plays even when the call then returns false for an empty location.
        source.Play();

        if (location != null)
        {
            if (location.currentPlaceableLinked == null) return false;

            Renderer rendPlaceable = location.currentPlaceableLinked.GetComponent<Renderer>();
            rendPlaceable.materials[1].EnableKeyword("_EMISSION");
            rendPlaceable.materials[1].SetColor("_EmissionColor", new Color(11.00084f, 2.506514f, 0.9859244f));
            location.isInterractable = false;
        }
        else if (rend != null)
        {
            rend.materials[1].SetColor("_EmissionColor", new Color(11.00084f, 2.506514f, 0.9859244f));
        }

        StartCoroutine(LightOff(_time));

        return true;

    }
}
