/*
 * Holds a piece shape as a width by height grid of empty or full cells, exposes its offsets
 * through getters, and destroys itself shortly after electricity comes back.
 */
using UnityEngine;

public class WoodPiece : MonoBehaviour
{
    public enum cellState
    {
        Empty, Full
    }

    public cellState[,] cells { get; private set; }

    [SerializeField]
    private int width;

    [SerializeField]
    private int height;

    [SerializeField]
    private int widthOffset;

    [SerializeField]
    private int heightOffset;

    [SerializeField]
    private cellState[] datas;
    public int getWidth { get { return width; } }
    public int getHeight { get { return height; } }
    public int getWidthOffset { get { return widthOffset; } }
    public int getHeightOffset { get { return heightOffset; } }

    void Start()
    {
        cells = new cellState[width, height];

        if(datas.Length != width * height)
        {
            Debug.LogError("Le nombres de cellules ne correspond pas");
            enabled = false;
        }

        // datas is read column by column: cells[i, k] takes datas[i * height + k], so with height
        // 3, datas[4] fills cells[1, 1].
        for (int i = 0, j = 0; i < width; i++)
        {
            for (int k = 0; k < height; k++, j++)
            {
                cells[i, k] = datas[j];
            }
        }

        // If electricity is already on, Start schedules the destruction for 0.1 seconds later.
        SaveManager.getInstance.onElectricityBack += DestroyWoodPiece;
        if (SaveManager.getInstance.isElectricity)
            DestroyWoodPiece();
    }

    private void DestroyWoodPiece()
    {
        Destroy(gameObject, 0.1f);
    }
}
