using UnityEngine;

/// <summary>
/// Base of the matrix fixtures (panels, ribalta): a grid of cells coloured from data, three bytes
/// a pixel, scaled by the dimmer. Pixel i is layer i / (columns * rows), row i / columns % rows,
/// column i % columns; the cell made for pixel i is the derived class's cell i.
/// </summary>
public abstract class FixtureMatrix : ObjectMatrix
{
    protected abstract Transform CreateCell(Transform parent);
    protected abstract void PaintCell(int index, Color color);

    /// <summary>
    /// Pixel 0 sits top-left (x = column, y = row counted from the top, z = layer, 1 unit apart).
    /// mirrorColumns runs the columns right-to-left, mirrorRows runs the rows bottom-to-top.
    /// </summary>
    protected void LayOut(Transform parent, int columns, int rows, int layers, bool mirrorColumns, bool mirrorRows)
    {
        int count = columns * rows * layers;
        data = new byte[count * 3];
        for (int i = 0; i < count; i++)
        {
            int column = i % columns;
            int row = i / columns % rows;
            int layer = i / (columns * rows);
            float x = mirrorColumns ? columns - 1 - column : column;
            float y = mirrorRows ? row : rows - 1 - row;
            CreateCell(parent).localPosition = new Vector3(x, y, layer);
        }
        UpdateDimmer();
    }

    public override void UpdateData(int first)
    {
        int count = data.Length / 3;
        for (int i = first; i < first + 450 && i < count; i++)
        {
            Paint(i);
        }
    }

    public override void UpdateDimmer()
    {
        int count = data.Length / 3;
        for (int i = 0; i < count; i++)
        {
            Paint(i);
        }
    }

    private void Paint(int i)
    {
        float dimmer = dimmerValue / 255f;
        PaintCell(i, new Color(data[i * 3] / 255f * dimmer, data[i * 3 + 1] / 255f * dimmer, data[i * 3 + 2] / 255f * dimmer));
    }
}
