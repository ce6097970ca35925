/*
 * Runs a ball-placing sequence. Four end points report when a ball lands or must come back. On a
 * landing, the manager darkens that end point's rail material, records the place, and spawns the
 * next ball from the distributor chosen by how many places are filled. Once all four are filled,
 * onSuccesEvent fires instead of a spawn.
 */
using UnityEngine;
using UnityEngine.Events;

public class RotativeBallsManager : MonoBehaviour
{
    [SerializeField]
    private BawlDistributor[] distributor;

    [SerializeField]
    private BowlEndPoint endPoint_1;
    [SerializeField]
    private BowlEndPoint endPoint_2;
    [SerializeField]
    private BowlEndPoint endPoint_3;
    [SerializeField]
    private BowlEndPoint endPoint_4;

    [SerializeField]
    private Renderer railsRend;

    [SerializeField]
    private UnityEvent onSuccesEvent;

    /// <summary>
    /// Recounted from places on every read, so it always matches the current flags.
    /// </summary>
    private int currentBawlPlacedCount => GetcurrentBawlPlacedCount();
    private Material[] matRail;
    private bool[] places;

    private void Awake()
    {
        // Rail materials are remapped: end point index 0 uses material slot 3, 1 uses 4, 2 uses 1
        // and 3 uses 2.
        matRail = new Material[4];
        matRail[0] = railsRend.materials[3];
        matRail[1] = railsRend.materials[4];
        matRail[2] = railsRend.materials[1];
        matRail[3] = railsRend.materials[2];

        for (int i = 0; i < 4; i++)
        {
            matRail[i].EnableKeyword("_EMISSION");
        }

        places = new bool[4];
        for (int i = 0; i < 4; i++)
        {
            places[i] = false;
        }

        endPoint_1.onBawlPlaced += OnPlacedCallback;
        endPoint_2.onBawlPlaced += OnPlacedCallback;
        endPoint_3.onBawlPlaced += OnPlacedCallback;
        endPoint_4.onBawlPlaced += OnPlacedCallback;

        endPoint_1.onBawlToComeBack += OnComeBackCallback;
        endPoint_2.onBawlToComeBack += OnComeBackCallback;
        endPoint_3.onBawlToComeBack += OnComeBackCallback;
        endPoint_4.onBawlToComeBack += OnComeBackCallback;
    }

    private void Start()
    {
        SpawnCurrentBawl();
    }

    /// <summary>
    /// _idx is the end point's index into matRail and places. The spawn index is the filled count,
    /// not _idx: once any two places are filled, distributor[2] spawns.
    /// </summary>
    public void OnPlacedCallback(int _idx)
    {
        matRail[_idx].SetColor("_EmissionColor", Color.black);
        places[_idx] = true;

        int bawlNumber = currentBawlPlacedCount;

        if (bawlNumber >= 4)
        {
            onSuccesEvent?.Invoke();
            return;
        }

        distributor[bawlNumber].SpawnBall();
    }

    /// <summary>
    /// Restores a filled place without spawning or checking for success; a later SpawnCurrentBawl
    /// continues from the restored count.
    /// </summary>
    public void SetFromSave(int _idx)
    {
        matRail[_idx].SetColor("_EmissionColor", Color.black);
        places[_idx] = true;
    }

    public void SpawnCurrentBawl()
    {
        int bawlNumber = currentBawlPlacedCount;

        if (bawlNumber >= 4)
        {
            onSuccesEvent?.Invoke();
            return;
        }

        distributor[bawlNumber].SpawnBall();
    }

    /// <summary>
    /// Respawns from the distributor that matches the current count, so a ball that must come back
    /// is replaced by one from the same distributor.
    /// </summary>
    private void OnComeBackCallback(int _idx)
    {
        distributor[currentBawlPlacedCount].SpawnBall();
    }

    public void HideAllEndRails()
    {
        for (int i = 0; i < 4; i++)
        {
            places[i] = true;
            matRail[i].SetColor("_EmissionColor", Color.black);
        }
    }

    private int GetcurrentBawlPlacedCount()
    {
        int placedCount = 0;
        for (int i = 0; i < places.Length; i++)
        {
            if (places[i])
            {
                placedCount++;
            }
        }

        return placedCount;
    }
}
