/*
 * Wraps a Roll with a target position. IsCorrectPosition compares the roll's current position with
 * the target, and SetToFinishState snaps the roll to it, disables interaction and lights every
 * TableDiskClue5 under the same parent.
 */
using UnityEngine;

public class TableDisk : MonoBehaviour
{
    [SerializeField]
    private int correctPosition;

    private Roll roll;

    public int getRollPosition => roll.currentPosition;

    private void Awake()
    {
        roll = GetComponent<Roll>();
    }

    public bool IsCorrectPosition()
    {
        return roll.currentPosition == correctPosition;
    }

    public void SetToFinishState()
    {
        roll.SetToPosition(correctPosition);
        GetComponent<Interractable>().isInterractable = false;
        foreach (var item in transform.parent.GetComponentsInChildren<TableDiskClue5>())
        {
            item.SetEmissive(true);
        }

    }

    [SerializeField]
    private int[] values;
}
