using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// LED panel: columns x rows pixels (renderers made here) under the prefab's "Pixels".
/// </summary>
public class FixturePanel : FixtureMatrix
{
    private List<MeshRenderer> pixels = new List<MeshRenderer>();
    private Material material;

    public FixturePanel(GameObject prefab, VisualizerGlobals vg, int columns, int rows, bool mirrorColumns, bool mirrorRows)
        : this(prefab, vg, "Pixels", columns, rows, 1, mirrorColumns, mirrorRows)
    {
    }

    protected FixturePanel(GameObject prefab, VisualizerGlobals vg, string pixelsPath, int columns, int rows, int layers, bool mirrorColumns, bool mirrorRows)
    {
        material = vg.emiterMaterialArray[0];
        LayOut(prefab.transform.Find(pixelsPath), columns, rows, layers, mirrorColumns, mirrorRows);
    }

    protected override Transform CreateCell(Transform parent)
    {
        GameObject pixel = new GameObject("Pixel");
        MeshRenderer mr = pixel.AddComponent<MeshRenderer>();
        mr.material = material;
        pixel.transform.SetParent(parent, false);
        pixels.Add(mr);
        return pixel.transform;
    }

    protected override void PaintCell(int index, Color color)
    {
        pixels[index].material.color = color;
    }
}
