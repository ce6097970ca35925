/*
 * Moves a NavMesh agent toward an assigned player when following is on, and keeps a distortion
 * object aimed at the player every frame. After movement, it measures the walkable path length to
 * the player, turns it into a 0–1 closeness value through a curve, and logs it. Start disables the
 * component when no player is set, so Update and LateUpdate never run with a null player.
 */
using UnityEngine;
using UnityEngine.AI;

[RequireComponent(typeof(NavMeshAgent))]
public class AI_Ghost : MonoBehaviour
{
    private NavMeshAgent agent;

    [SerializeField]
    private Transform player;

    [SerializeField] private bool isFollowPlayer = false;

    [SerializeField] private AnimationCurve curve;

    [SerializeField] private Transform distortionTransform;


    [SerializeField]
    private float minDistForTimeEffect = 20;

    [SerializeField]
    private float timeScaleFactor = 2;

    // Start is called before the first frame update
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();

        if (player == null)
        {
            Debug.LogError("Aucun player n'est assigné");
            // A disabled component gets no Update or LateUpdate calls, and both of those use
            // player without a null check.
            this.enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isFollowPlayer)
        {
            agent.SetDestination(player.position);
                
        }
        // Runs even when following is off, so the distortion object always faces the player.
        distortionTransform.LookAt(player);
    }

    private void LateUpdate()
    {
        if (isFollowPlayer)
        {
            float distance = FindDistanceWithTarget();
            distance = Mathf.Clamp(distance, 0, minDistForTimeEffect);
            // Example with minDistForTimeEffect 20: a path of 5 gives 1 - 0.25 = 0.75; a path of
            // 20 or more, or float.MaxValue when no path exists, gives 0.
            distance = 1 - Mathf.InverseLerp(0, minDistForTimeEffect, distance);
            distance = curve.Evaluate(distance);

            Debug.Log("Dist : " + distance);
        }
    }

    float FindDistanceWithTarget()
    {
        NavMeshPath path = new NavMeshPath();
        // Using the agent's areaMask limits the path to the areas this agent can walk.
        if (NavMesh.CalculatePath(transform.position, player.position, agent.areaMask, path))
        {
            // The length runs from the ghost through each corner, so it follows the navmesh route
            // rather than the straight line.
            float dist = Vector3.Distance(transform.position, path.corners[0]);
            for (int i = 1; i < path.corners.Length; i++)
            {
                dist += Vector3.Distance(path.corners[i - 1], path.corners[i]);
            }
            return dist;
        }
        else
            return float.MaxValue;
    }
}
