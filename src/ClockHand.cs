/*
 * Rotates this transform like a clock hand, driven by the time from TimeManager and the settings
 * in ClockHandData. The time sets an angle that is split into equal ticks. Motion within each tick
 * follows a curve, so the hand can step or ease between ticks. The result is written on one local
 * axis and negated when inversAxis is set.
 */
using UnityEngine;

public class ClockHand : MonoBehaviour
{
    #region Enum

    public enum rotateAxis
    {
        X,
        Y,
        Z,
    }

    #endregion

    #region Unity Inspector

    [SerializeField, Tooltip("Données des aiguilles")]
    private ClockHandData data;
    [SerializeField]
    private bool inversAxis;

    #endregion

    #region Fields

    private float currentNiddleValue;
    /// <summary>
    /// Degrees per tick; for example, 60 ticks per turn gives 6.
    /// </summary>
    private float tickValue => 360f / data.get_tickPerTurn;

    #endregion

    #region Methods

    private void Update()
    {
        // Calcul de la valeur de la rotation
        currentNiddleValue = Mathf.LerpUnclamped(0, 360, TimeManager.getInstance.getCurrentTime / data.get_timeModulo %
                                                         data.get_timeModulo);
        // Example with tickValue 6 and angle 14: the base is 12 and the remainder 2 maps to 1/3.
        // With a linear curve the result is 14; a curve that stays at 0 keeps the hand at 12.
        float rotationValue = currentNiddleValue - (currentNiddleValue % tickValue) + data.get_niddleCurve.Evaluate(
            Mathf.InverseLerp(0, tickValue, currentNiddleValue % tickValue)) * tickValue;

        // Application de la rotation
        switch (data.get_rotateOnXaxis)
        {
            case ClockHand.rotateAxis.X:
                transform.localRotation = Quaternion.Euler(inversAxis ? -rotationValue : rotationValue, 0, 0);
                break;
            case ClockHand.rotateAxis.Y:
                transform.localRotation = Quaternion.Euler(0, inversAxis ? -rotationValue : rotationValue, 0);
                break;
            case ClockHand.rotateAxis.Z:
                transform.localRotation = Quaternion.Euler(0, 0, inversAxis ? -rotationValue : rotationValue);
                break;
        }
    }

    #endregion
}
