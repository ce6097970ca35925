using UnityEngine;

public class PortalCamera : MonoBehaviour
{
    private Camera targetCamera;

    [SerializeField]
    public Transform targetPortal;
    [SerializeField]
    public Transform currentPortal;

    // Start is called before the first frame update
    void Start()
    {
        targetCamera = FindObjectOfType<PlayerMotor>().GetComponentInChildren<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        // Sits at the same offset from targetPortal as the player's camera has from currentPortal.
        Vector3 positionOffset = currentPortal.position - targetCamera.transform.position;
        transform.position = targetPortal.position - (positionOffset);

        // Only yaw is applied: the signed turn from currentPortal to targetPortal.
        Vector3 rotationOffset =
            Quaternion.AngleAxis(
                targetPortal.eulerAngles.y - currentPortal.eulerAngles.y,
                Vector3.up
            ) * (targetCamera.transform.forward);
        transform.rotation = Quaternion.LookRotation(rotationOffset, Vector3.up);
    }
}
