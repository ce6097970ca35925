// Stand-in for UnityEngine.EventSystems.BaseEventData (Unity UI package): the data an event carries,
// here the EventSystem that sent it and its selected object.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        private readonly EventSystem eventSystem;

        public BaseEventData(EventSystem eventSystem)
        {
            this.eventSystem = eventSystem;
        }

        /// <summary>The object the sending EventSystem has selected.</summary>
        public GameObject selectedObject
        {
            get { return eventSystem != null ? eventSystem.currentSelectedGameObject : null; }
            set { if (eventSystem != null) eventSystem.SetSelectedGameObject(value); }
        }
    }
}
