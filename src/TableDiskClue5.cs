/*
 * Lights a pair of clues when two table disks agree: positionLinked maps this disk's roll position
 * to the position the neighbour's disk must hold.
 */
using UnityEngine;

public class TableDiskClue5 : MonoBehaviour
{
    [SerializeField]
    private TableDiskClue5 neighbour_5;
    [SerializeField]
    public TableDisk itSelf;

    private Renderer rend;

    [SerializeField]
    private int[] positionLinked;

    private void Awake()
    {
        rend = GetComponent<Renderer>();
        rend.material.EnableKeyword("_EMISSION");
        rend.material.SetColor("_EmissionColor", Color.black);
    }

    public void SetEmissive(bool _emissive)
    {
        if (_emissive)
        {
            rend.material.SetColor("_EmissionColor", new Color(2.670157f, 2.670157f, 2.670157f, 1.833849f));
        }
        else
        {
            rend.material.SetColor("_EmissionColor", Color.black);
        }
    }

    /// <summary>
    /// positionLinked is indexed by this disk's position. For example, at position 2 with
    /// positionLinked[2] = 3, both clues light when the neighbour's disk is at 3, and both go dark
    /// otherwise.
    /// </summary>
    public void UpdateState()
    {
        if (neighbour_5.itSelf.getRollPosition == positionLinked[itSelf.getRollPosition])
        {
            SetEmissive(true);
            neighbour_5.SetEmissive(true);
        }
        else
        {
            SetEmissive(false);
            neighbour_5.SetEmissive(false);
        }
    }

    /// <summary>
    /// Pairs 0 with 2 and 1 with 3; any other input returns 0.
    /// </summary>
    private int NeighbourValue(int _i)
    {
        switch (_i)
        {
            case 0:
                return 2;
            case 1:
                return 3;
            case 2:
                return 0;
            case 3:
                return 1;
            default:
                break;
        }

        return 0;
    }
}
