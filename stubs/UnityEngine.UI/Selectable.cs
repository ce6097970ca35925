// Stand-in for UnityEngine.UI.Selectable (Unity UI package): the base of the UI controls a player can
// focus; it holds `interactable` and gives the focus to its object through the EventSystem.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] private bool m_Interactable = true;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        /// <summary>True when the control is active, enabled and interactable.</summary>
        public virtual bool IsInteractable()
        {
            return m_Interactable && isActiveAndEnabled;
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
