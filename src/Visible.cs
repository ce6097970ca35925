/*
 * Mirrors whether Unity counts this object's renderer as visible to any camera, via
 * OnBecameVisible and OnBecameInvisible. In the editor, that includes the Scene view camera. Each
 * change is relayed to inspector events unless activeEventCallback is off, while isVisible updates
 * either way. It reads false until the first callback.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(Renderer))]
public class Visible : MonoBehaviour
{
    [SerializeField]
    private UnityEvent onBecameVisibleEvent;
    [SerializeField]
    private UnityEvent onBecameInvisibleEvent;

    public bool activeEventCallback = true;

    private bool pr_isVisible;
    public bool isVisible => pr_isVisible;

    void OnBecameVisible()
    {
        pr_isVisible = true;

        if (activeEventCallback)
            onBecameVisibleEvent?.Invoke();
    }

    void OnBecameInvisible()
    {
        pr_isVisible = false;
        if (activeEventCallback)
            onBecameInvisibleEvent?.Invoke();
    }

    public void SetActiveEventCallback(bool _activeEventCallback)
    {
        activeEventCallback = _activeEventCallback;
    }
}
