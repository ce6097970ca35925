// Stand-in for UnityEngine.AI.NavMeshAgent (Unity engine): the walker of the navigation mesh; here
// a state holder that records the destination asked for (the agent does not move).
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        /// <summary>The areas the agent may cross; all of them by default.</summary>
        public int areaMask { get; set; } = -1;

        /// <summary>Readback: the last destination set.</summary>
        public Vector3 destination { get; set; }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }
    }
}
