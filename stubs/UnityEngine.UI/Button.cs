// Stand-in for UnityEngine.UI.Button (Unity UI package): a Selectable whose click raises onClick.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }

        /// <summary>Host side: a player's click, which raises onClick only on an active, interactable button.</summary>
        public void Click()
        {
            if (!IsInteractable()) return;
            m_OnClick.Invoke();
        }
    }
}
