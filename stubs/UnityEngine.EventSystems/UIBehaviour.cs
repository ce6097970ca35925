// Stand-in for UnityEngine.EventSystems.UIBehaviour (Unity UI package): the script base of the UI
// components; it adds nothing here beyond being a MonoBehaviour (GetComponent, enabled).
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }
}
