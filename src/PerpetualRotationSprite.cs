/*
 * Spins this UI element around z at rotationSpeed degrees per second; a positive speed lowers the
 * angle, which turns it clockwise.
 */
using UnityEngine;

public class PerpetualRotationSprite : MonoBehaviour
{
    [SerializeField]
    private float rotationSpeed = 1;

    private RectTransform rect;
    private float currentZRotation;

    private void Start()
    {
        rect = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    private void Update()
    {
        currentZRotation -= Time.deltaTime * rotationSpeed;
        // Keeps the angle in [0, 360); for example, 2 - 5 = -3 becomes 357. A single wrap per
        // frame is enough only for steps under 360 degrees.
        if (currentZRotation >= 360f)
            currentZRotation -= 360f;
        else if (currentZRotation < 0)
            currentZRotation += 360f;

        rect.localRotation = Quaternion.Euler(0, 0, currentZRotation);
    }
}
