/*
 * Checks the table disk puzzle. The three room rolls must share one position, which lights Rend_5.
 * Then every table disk must sit at its correct position to fire onSuccesEvent once.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public struct TableDiskRange
{
    [SerializeField]
    public TableDisk[] rollList;

    /// <summary>
    /// Returns true for any rollList.
    /// </summary>
    public bool VerifyRange()
    {
        return true;
    }
}

public class TableDiskManager : MonoBehaviour
{
    [SerializeField]
    private UnityEvent onSuccesEvent;


    [SerializeField]
    private Roll rooms_1;

    [SerializeField]
    private Roll room_2;

    [SerializeField]
    private Roll room_3;

    [SerializeField]
    private Renderer Rend_5;

    [SerializeField]
    private TableDisk[] tableDisks;

    private bool isFinish;

    void Start()
    {
        Rend_5.material.EnableKeyword("_EMISSION");
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Verify()
    {
        if (isFinish)
        {
            return;
        }

        // If any room roll is out of line, Rend_5 goes dark and Verify stops, so disk positions
        // are checked only while the rooms agree.
        if (rooms_1.currentPosition != room_2.currentPosition || rooms_1.currentPosition != room_3.currentPosition)
        {
            Rend_5.material.SetColor("_EmissionColor", Color.black);
            return;
        }

        Rend_5.material.SetColor("_EmissionColor", new Color(2.670157f, 2.670157f, 2.670157f, 1.833849f));

        for (int i = 0; i < tableDisks.Length; i++)
        {
            if (!tableDisks[i].IsCorrectPosition())
            {
                return;
            }

        }

        Debug.Log("REUSSI");
        onSuccesEvent?.Invoke();
        // Set after the event, so any further Verify call returns at once.
        isFinish = true;
    }
}
