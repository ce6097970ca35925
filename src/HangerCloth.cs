/*
 * Holds a cloth's weight, which HangersBarEnigma reads through getClothWeight to work out the
 * bar's tilt.
 */
using UnityEngine;

public class HangerCloth : MonoBehaviour
{
    [SerializeField] private float clothWeight;

    public float getClothWeight { get { return clothWeight; } }
}
