// Stand-in for UnityEngine.UI.Toggle (Unity UI package): an on/off control; setting isOn to a new
// value raises onValueChanged, as the engine does.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField] private bool isOnValue;
        [SerializeField] private ToggleEvent changedEvent = new ToggleEvent();

        public ToggleEvent onValueChanged
        {
            get { return changedEvent; }
            set { changedEvent = value; }
        }

        public bool isOn
        {
            get { return isOnValue; }
            set
            {
                if (isOnValue == value) return;
                isOnValue = value;
                changedEvent.Invoke(isOnValue);
            }
        }
    }
}
