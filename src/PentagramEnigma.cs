/*
 * Solved when every child Candle has candlePutted set at the same moment. Candles go out when
 * their timer ends, so all must be lit within one burn time. On success, SetOnFinish keeps every
 * flame lit and stops candle interaction. The flam particles then stop emitting and their existing
 * particles fade, and onSuccesEvent is raised.
 */
using UnityEngine;
using UnityEngine.Events;

public class PentagramEnigma : MonoBehaviour
{
    [SerializeField] private UnityEvent onSuccesEvent;
    [SerializeField] private ParticleSystem flam;
    [SerializeField] private ParticleSystem embers;
    private Candle[] candles;

    private void Awake()
    {
        candles = GetComponentsInChildren<Candle>();
    }
    /// <summary>
    /// This method is called by each candle when they are placed on the enigma.
    /// </summary>
    public void CheckPentagramSolution()
    {
        // Returns at the first unlit candle. With no child candles, the check succeeds at once.
        for (int i = 0; i < candles.Length; i++)
        {    
            if (!candles[i].candlePutted)
            {
                return;
            }
        }

        Debug.Log("pentagram resolu, Satan vous attends avec la clef !!!");

        SetOnFinish();
        onSuccesEvent?.Invoke();

        return;
    }

    public void SetOnFinish()
    {
        for (int i = 0; i < candles.Length; i++)
        {
            candles[i].EndPentagramEnigma();
        }

        flam.Stop(true, ParticleSystemStopBehavior.StopEmitting);
    }
}
