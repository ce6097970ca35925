// Stand-in for UnityEngine.UI.Selectable (Unity UI package): the base of the UI controls a player can
// focus; it holds `interactable` and gives the focus to its object through the EventSystem.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] private bool isInteractable = true;

        public bool interactable
        {
            get { return isInteractable; }
            set { isInteractable = value; }
        }

        /// <summary>Makes this object the EventSystem's selection; nothing happens without an EventSystem.</summary>
        public virtual void Select()
        {
            EventSystem system = EventSystem.current;
            if (system == null) return;
            system.SetSelectedGameObject(gameObject);
        }
    }
}
