using UnityEngine;
using UnityEngine.EventSystems;


/// <summary>
/// sur chaque element il y a cette composante:
/// le code va analyser quand il y a un changement de slide avec la fleche du haut ou le bas du controller et scroller jusqu a ce l'élément soit visible
/// </summary>
public class EventSensitiveScrollRect : MonoBehaviour, IUpdateSelectedHandler
{
    const float SCROLL_MARGIN = 0.3f;
    private UnityEngine.UI.ScrollRect scrollRect;

    public void Awake()
    {
        scrollRect = this.gameObject.GetComponentInParent<UnityEngine.UI.ScrollRect>();
    }

    void Start()
    {

    }
    void Update()
    {
        
    }

    /// <summary>
    /// Scrolls so the selected element is fully visible, with a margin of 30% of its height. It
    /// does nothing when the element is already in view.
    /// </summary>
    public void OnUpdateSelected(BaseEventData eventData)
    {
        float contentHeight = scrollRect.content.rect.height;
        float viewportHeight = scrollRect.viewport.rect.height;

        float selectedY = eventData.selectedObject.transform.localPosition.y;

        float selectedUpperY = selectedY + eventData.selectedObject.GetComponent<RectTransform>().rect.height / 2;
        float selectedLowerY = selectedY - eventData.selectedObject.GetComponent<RectTransform>().rect.height / 2;

        // Viewport bounds in content space. With content 1000 and viewport 400, position 1 gives
        // -400 to 0, and position 0 gives -1000 to -600.
        float viewportLowerY = (contentHeight - viewportHeight) * scrollRect.normalizedPosition.y - contentHeight;
        float viewportUpperY = viewportLowerY + viewportHeight;

        float newYPosition;
        if (selectedUpperY > viewportUpperY)
        {
            // selected element is above the viewport
            // we add a margin of SCROLL_MARGIN times the height of the selected element
            // so the selected element is fully on the screen
            newYPosition = selectedUpperY - viewportHeight
                + eventData.selectedObject.GetComponent<RectTransform>().rect.height * SCROLL_MARGIN;
        }
        else if (selectedLowerY < viewportLowerY)
        {
            // selected element is below the viewport
            // we subtract a margin of SCROLL_MARGIN times the height of the selected element
            // so the selected element is fully on the screen
            newYPosition = selectedLowerY
                - eventData.selectedObject.GetComponent<RectTransform>().rect.height * SCROLL_MARGIN;
        }
        else
        {
            return;
        }

        // Inverts the viewport formula above and clamps, so the scroll never passes either end.
        float normalizedPosition = (newYPosition + contentHeight) / (contentHeight - viewportHeight);
        scrollRect.normalizedPosition = new Vector2(0, Mathf.Clamp01(normalizedPosition));
    }
}
