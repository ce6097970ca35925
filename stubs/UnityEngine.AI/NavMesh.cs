// Stand-in for UnityEngine.AI.NavMesh (Unity engine): path queries. There is no baked navigation
// mesh here, so every path is the straight line from source to target.
namespace UnityEngine.AI
{
    public static class NavMesh
    {
        /// <summary>Always finds the path: its corners are the source and the target.</summary>
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            path.corners = new[] { sourcePosition, targetPosition };
            return true;
        }
    }
}
