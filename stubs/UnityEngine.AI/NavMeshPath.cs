// Stand-in for UnityEngine.AI.NavMeshPath (Unity engine): the corners of a computed path.
namespace UnityEngine.AI
{
    public class NavMeshPath
    {
        public Vector3[] corners { get; internal set; } = new Vector3[0];
    }
}
