/*
 * Forwards a rumble asset of each kind to the player motor that GameManager exposes. The ?.
 * operator skips the call when getPlayerMotor returns null.
 */
using System.Collections;
using UnityEngine;

public class RumbleCall : MonoBehaviour
{
    private IEnumerator RumbleWaitingCoroutine(float waitingTimeBeforeRumble)
    {
        // Attente de la durée spécifiée
        yield return new WaitForSeconds(waitingTimeBeforeRumble);
    }

    public void PauseBeforeNextRumble(float waitingTimeBeforeRumble)
    {
        // Démarrage de la coroutine avec la durée spécifiée
        StartCoroutine(RumbleWaitingCoroutine(waitingTimeBeforeRumble));
    }
    /// <summary>
    /// The asset's static type chooses, at compile time, which Rumble overload runs.
    /// </summary>
    public void CallConstantRumble(ConstantRumbleAdjustment constant)
    {
        GameManager.getInstance.getPlayerMotor?.Rumble(constant);
    }

    public void CallPulseRumble(PulseRumbleAdjustment pulse)
    {
        GameManager.getInstance.getPlayerMotor?.Rumble(pulse);
    }

    public void CallLinearRumble(LinearRumbleAdjustment linear)
    {
        GameManager.getInstance.getPlayerMotor?.Rumble(linear);
    }
}
