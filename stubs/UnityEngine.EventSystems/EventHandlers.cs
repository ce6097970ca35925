// Stand-in for the UnityEngine.EventSystems handler interfaces (Unity UI package) that the scripts
// implement; the EventSystem calls them on the selected object.
namespace UnityEngine.EventSystems
{
    /// <summary>Marker of every interface the EventSystem sends events to.</summary>
    public interface IEventSystemHandler
    {
    }

    /// <summary>Called by the EventSystem once per frame on the scripts of the selected object.</summary>
    public interface IUpdateSelectedHandler : IEventSystemHandler
    {
        void OnUpdateSelected(BaseEventData eventData);
    }
}
