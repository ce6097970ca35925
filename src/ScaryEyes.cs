using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class ScaryEyes : MonoBehaviour
{
    [SerializeField]
    private UnityEvent onClosedEvent;

    [SerializeField]
    private Renderer[] eyes;
    [SerializeField]
    private float closeSpeedMultiplicator = 2f;

    private float curentTime;
    private bool wasViewed;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // curentTime runs from 1 down to 0; at multiplier 2 the eyes close in half a second, and
        // the event fires once on the frame it reaches zero.
        if (curentTime > 0f)
        {
            curentTime -= Time.deltaTime * closeSpeedMultiplicator;
            SetMaterialsCloseValue(1f - curentTime);
            if (curentTime <= 0f)
                onClosedEvent?.Invoke();
        }
    }

    public void CloseEyesAfter(float _time)
    {
        StartCoroutine(CloseEyesCoroutine(_time));
    }

    private void SetMaterialsCloseValue(float _value)
    {
        foreach (Renderer eye in eyes)
        {
            eye.material.SetFloat("_EyesClose", _value);
        }
    }

    IEnumerator CloseEyesCoroutine(float _time)
    {
        yield return new WaitForSeconds(_time);
        CloseEyes();
    }

    /// <summary>
    /// Reopens the eyes each time the object is enabled, ending any close in progress.
    /// </summary>
    private void OnEnable()
    {
        curentTime = 0f;
        OpenEyes();
    }

    public void CloseEyes()
    {
        // Ignored while already closing, so the close doesn't restart.
        if(curentTime <= 0f)
            curentTime = 1f;
    }

    public void OpenEyes()
    {
        SetMaterialsCloseValue(0f);
    }
}
