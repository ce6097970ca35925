/*
 * Marks a place where something can appear, with an optional animation id and the rotation
 * captured in Start. IsFree re-aims the point at the parent SpawnList's target. It reports the
 * point free only when the target is more than 0.01 units away and is facing away from it.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
    private SpawnList parentSpawner;

    [SerializeField]
    private string animationId;

    public Quaternion initialRotation { get; private set; }

    public string getAnimationID => animationId;

    private void Awake()
    {
        parentSpawner = transform.GetComponentInParent<SpawnList>();
    }

    private void Start()
    {
        // Captured here because IsFree keeps re-aiming the transform, and the spawned object
        // should use the authored rotation.
        initialRotation = transform.rotation;
    }
    // Update is called once per frame
    void Update()
    {

    }

    public bool IsFree()
    {
        transform.LookAt(parentSpawner.target.position);

        Vector3 relativeTarget = transform.InverseTransformDirection(parentSpawner.target.forward);

        return Vector3.Distance(transform.position, parentSpawner.target.position) > 0.01f && relativeTarget.z > 0.08f;
    }
}
