/*
 * Spins the object about one of its own axes at rotationSpeed degrees per second, and inversValue
 * reverses the direction. The two write-only properties let other code change the speed and axis
 * at runtime, and Update uses the new values on its next frame.
 */
using UnityEngine;

public class PerpetualRotation : MonoBehaviour
{
    private Transform transf;
    private float currentRotation;

    [SerializeField] private float rotationSpeed = 1;
    [SerializeField] private Axis axis;
    [SerializeField] private bool inversValue;

    public enum Axis 
    {
        X, Y, Z
    }

    public float setRotationSpeed 
    {  
        set 
        { 
            rotationSpeed = value; 
        } 
    }

    public Axis setRotationAxis
    {
        set
        {
            axis = value;
        }
    }

    void Start()
    {
        transf = GetComponent<Transform>();
        currentRotation = transf.localRotation.eulerAngles.y;
    }

    // Update is called once per frame
    void Update()
    {
        // currentRotation holds only this frame's step, replacing the angle read in Start. At
        // speed 90 with a 0.02 s frame it is 1.8 degrees, or -1.8 when inverted.
        currentRotation = Time.deltaTime * (rotationSpeed * (inversValue ? -1 : 1));
        switch (axis)
        {
            case Axis.X:
                // Space.Self rotates about the object's local axis, so a tilted object spins
                // around its own tilted X.
                transf.Rotate(new Vector3(currentRotation, 0, 0), Space.Self);
                break;

            case Axis.Y:
                transf.Rotate(new Vector3(0, currentRotation, 0), Space.Self);
                break;

            case Axis.Z:
                transf.Rotate(new Vector3(0, 0, currentRotation), Space.Self);
                break;
        }
    }
}
