using System.Collections.Generic;
using UnityEngine;
using VLB;

/// <summary>
/// Ribalta (footlight bar): columns x rows cells, clones of the prefab's "Cell" (a spot with its
/// beam) laid out under the root; each cell shines its pixel's colour.
/// </summary>
public class FixtureRibalta : FixtureMatrix
{
    private GameObject cell;
    private List<Light> lights = new List<Light>();
    private List<VolumetricLightBeamNew> vls = new List<VolumetricLightBeamNew>();

    public FixtureRibalta(GameObject prefab, VisualizerGlobals vg, int columns, int rows, bool mirrorColumns, bool mirrorRows, int openingAngle, byte distance, byte intensity)
    {
        cell = prefab.transform.Find("Cell").gameObject;
        LayOut(prefab.transform, columns, rows, 1, mirrorColumns, mirrorRows);
        // The template was only the model for the clones.
        GameObject.Destroy(cell);

        foreach (Light l in lights)
        {
            vg.StandarizeSpot(l, distance, intensity);
            l.spotAngle = openingAngle / 10f;
        }
        foreach (VolumetricLightBeamNew vl in vls)
        {
            vl.colorFromLight = false;
        }
    }

    protected override Transform CreateCell(Transform parent)
    {
        GameObject clone = GameObject.Instantiate(cell, parent) as GameObject;
        lights.Add(clone.GetComponent<Light>());
        vls.Add(clone.GetComponent<VolumetricLightBeamNew>());
        return clone.transform;
    }

    protected override void PaintCell(int index, Color color)
    {
        lights[index].color = color;
        vls[index].color.r = color.r;
        vls[index].color.g = color.g;
        vls[index].color.b = color.b;
    }
}
