/*
 * Switches this Light off while the player is beyond its range and facing away from it; otherwise
 * it switches the light on. Facing is judged from a child transform that turns toward the player
 * each frame.
 */
using UnityEngine;

public class ChildOptimizer : MonoBehaviour
{
    private Transform target;
    private Light pointLight;
    private Transform looker;

    private bool visible = true;

    // Start is called before the first frame update
    void Start()
    {
        pointLight = GetComponent<Light>();
        target = FindObjectOfType<PlayerMotor>().transform;
        
        looker = new GameObject("Fre").transform;
        looker.parent = transform;
        looker.localPosition = Vector3.zero;
    }

    // Update is called once per frame
    void Update()
    {
        looker.LookAt(target.position);
        // After LookAt, the helper's local z points from the light to the player, so a z above 0.1
        // means the player faces away from the light.
        Vector3 targetForward = looker.InverseTransformDirection(target.forward);

        if (Vector3.Distance(transform.position, target.position) > pointLight.range && targetForward.z > 0.1f)
        {
            pointLight.enabled = false;
            return;
        }
        pointLight.enabled = true;
    }
}
