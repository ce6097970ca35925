/*
 * Keeps a candle's flame lit for a set burn time after BeginCandleTimer, then puts it out and
 * clears candlePutted. Start moves the inspector value into candleWickStartTime and zeroes the
 * countdown, so a candle stays dark until it is started. EndPentagramEnigma turns the flame on
 * with the countdown at zero, so Update never puts it out, and it turns off the Interractable.
 */
using UnityEngine;

public class Candle : MonoBehaviour
{
    /// <summary>
    /// Indique si une bougie est placée sur l'Interractable
    /// </summary>
    public bool candlePutted  { get; private set; }
    [SerializeField]private float candleWickTime;
    [SerializeField] private GameObject particleFlame;
    private float candleWickStartTime;

    private void Start()
    {
        candlePutted = false;

        candleWickStartTime = candleWickTime;
        candleWickTime = 0;
    }
    
    private void Update()
    {
        if (candleWickTime > 0)
        {
            candleWickTime -= Time.deltaTime;

            if (candleWickTime <= 0)
            {
                particleFlame.SetActive(false);
                candlePutted = false;
            }
        }
    }

    public void BeginCandleTimer()
    {
        particleFlame.SetActive(true);
        candlePutted = true;
        candleWickTime = candleWickStartTime;
    }

    public void EndPentagramEnigma()
    {
        particleFlame.SetActive(true);
        candleWickTime = 0;
        GetComponent<Interractable>().isInterractable = false;
    }
}
