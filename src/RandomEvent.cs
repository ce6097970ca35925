/*
 * Fires onRandomEvent at random times. Once tryEvery seconds have passed, every frame rolls
 * Random.value against probabilityToAppear. When a roll succeeds, it invokes the event and
 * restarts the countdown.
 */
using UnityEngine;
using UnityEngine.Events;

public class RandomEvent : MonoBehaviour
{
    [SerializeField]
    private float probabilityToAppear = 0.02f;
    [SerializeField]
    private float tryEvery = 120f;

    [SerializeField]
    private UnityEvent onRandomEvent;

    private float currentEvery;

    // Start is called before the first frame update
    void Start()
    {
        currentEvery = tryEvery;
    }

    // Update is called once per frame
    void Update()
    {
        currentEvery -= Time.deltaTime;

        if(currentEvery < 0f)
        {
            TryToAppear();
        }
    }

    public void TryToAppear()
    {
        // A failed roll leaves the countdown below zero, so rolls repeat each frame. With 0.02,
        // that averages about 50 frames before a hit.
        if(Random.value < probabilityToAppear)
        {
            onRandomEvent?.Invoke();
            currentEvery = tryEvery;
        }
    }
}
