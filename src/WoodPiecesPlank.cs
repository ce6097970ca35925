/*
 * Runs a 7 × 6 grid puzzle in which wood pieces go onto child Location slots. Awake builds an
 * empty grid and installs CanBePlace as each slot's pre-placement check, which rejects pieces that
 * would leave the grid or overlap filled cells. AddWoodPiece rebuilds the grid from every placed
 * piece and raises succesEvent when all cells are Full. When the save reports electricity, now or
 * later, the plank jumps to its finished state and locks its slots.
 */
using UnityEngine;
using UnityEngine.Events;

public class WoodPiecesPlank : MonoBehaviour
{
    [SerializeField] UnityEvent succesEvent;

    int width = 7;
    int height = 6;

    /// <summary>
    /// Indexed [x, y], with x below width and y below height.
    /// </summary>
    WoodPiece.cellState[,] cells;
    Location[] locations;

    [SerializeField] GameObject fakeWoodPieces;
    [SerializeField] Simple2PointsAnimation opened;

    void Awake()
    {
        cells = new WoodPiece.cellState[width, height];
        int count = 0;
        for(int x = 0; x < width; x++)
        {
            for(int y = 0; y < height; y++)
            {
                cells[x, y] = WoodPiece.cellState.Empty;
                count++;
            }
        }

        // Only the Locations present under this object at Awake are tracked.
        locations = GetComponentsInChildren<Location>();
        for(int i = 0; i < locations.Length; i++)
        {
            locations[i].beforePlacementDelegate = CanBePlace;
        }
    }

    private void Start()
    {
        SaveManager.getInstance.onElectricityBack += SetToFinishState;
        if (SaveManager.getInstance.isElectricity)
            SetToFinishState();
    }

    public void AddWoodPiece()
    {
        // Clearing first makes the rebuild reflect only the pieces placed now, so removing a piece
        // frees its cells.
        for(int x = 0; x < width; x++)
        {
            for(int y = 0; y < height; y++)
            {
                cells[x, y] = WoodPiece.cellState.Empty;
            }
        }

        for(int i = 0; i < locations.Length; i++)
        {
            if (locations[i].currentPlaceableLinked != null && locations[i].currentPlaceableLinked.TryGetComponent<WoodPiece>(out WoodPiece _piece) && locations[i].TryGetComponent<IntCoordinate>(out IntCoordinate _coord))
            {
                for(int x = 0; x < _piece.getWidth; x++)
                {
                    for(int y = 0; y < _piece.getHeight; y++)
                    {
                        WoodPiece.cellState _state = _piece.cells[x, y];
                        if(_state != WoodPiece.cellState.Empty && _state == WoodPiece.cellState.Full)
                        {
                            // A piece's cell lands at the slot coordinate plus the cell index plus
                            // the piece's offset. For slot (2, 1), offset (-1, 0) and cell (1, 1),
                            // the filled grid cell is (2, 2).
                            cells[_coord.getCoordinate.x + x + _piece.getWidthOffset, _coord.getCoordinate.y + y + _piece.getHeightOffset] = WoodPiece.cellState.Full;
                        }
                    }
                }
            }
        }

        Verify();
    }

    /// <summary>
    /// Raises succesEvent once every cell of the grid is Full.
    /// </summary>
    void Verify()
    {
        for(int x = 0; x < width; x++)
        {
            for(int y = 0; y < height; y++)
            {
                if (cells[x, y] != WoodPiece.cellState.Full)
                    return;
            }
        }

        succesEvent.Invoke();
    }

    public bool CanBePlace(Location _location, Placeable _placeable)
    {
        // Anything that is not a WoodPiece with cells, or any slot without an IntCoordinate, is
        // allowed.
        if(_placeable != null && _placeable.TryGetComponent<WoodPiece>(out WoodPiece _piece) && _piece.cells != null && _location.TryGetComponent<IntCoordinate>(out IntCoordinate _coord))
        {
            if (!CanBePlace(_piece, _coord.getCoordinate.x, _coord.getCoordinate.y))
                return false;
        }

        return true;
    }

    bool CanBePlace(WoodPiece _piece, int _x, int _y)
    {
        // The bounds test uses the piece's full rectangle, so even empty corner cells must fit. A
        // piece of width 3 at x 5 with offset 0 reaches 8, which is more than 7, so it is refused.
        if (_x + _piece.getWidth + _piece.getWidthOffset > width || _y + _piece.getHeight + _piece.getHeightOffset > height)
            return false;

        if (_x + _piece.getWidthOffset < 0 || _y + _piece.getHeightOffset < 0)
            return false;

        for (int x = 0; x < _piece.getWidth; x++)
        {
            for (int y = 0; y < _piece.getHeight; y++)
            {
                if (_piece.cells[x, y] != WoodPiece.cellState.Empty)
                {
                    // Only non-empty piece cells are checked against the grid, so pieces may
                    // interlock at their empty cells.
                    WoodPiece.cellState _state = cells[x + _x + _piece.getWidthOffset, y + _y + _piece.getHeightOffset];
                    if (_state != WoodPiece.cellState.Empty && _state == WoodPiece.cellState.Full)
                        return false;
                }
            }
        }

        return true;
    }

    public void LockAll()
    {
        for(int i = 0; i < locations.Length; i++)
        {
            if (locations[i].GetComponent<Interractable>() != null)
                locations[i].GetComponent<Interractable>().isInterractable = false;
        }
    }

    /// <summary>
    /// Runs from Start when electricity is already on and from the onElectricityBack event. It does
    /// not invoke succesEvent.
    /// </summary>
    void SetToFinishState()
    {
        fakeWoodPieces.SetActive(true);
        opened.SetMoveWhitoutEvent(false);
        LockAll();
    }
}
