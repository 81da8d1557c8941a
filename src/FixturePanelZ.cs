using UnityEngine;

/// <summary>
/// 3D panel: layers panels of columns x rows pixels, one behind the other along z.
/// </summary>
public class FixturePanelZ : FixturePanel
{
    public FixturePanelZ(GameObject prefab, VisualizerGlobals vg, int columns, int rows, bool mirrorColumns, bool mirrorRows, int layers)
        : base(prefab, vg, "Pixels", columns, rows, layers, mirrorColumns, mirrorRows)
    {
    }
}
