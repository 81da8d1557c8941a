using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A grid of aux1 columns by aux2 rows of lamps (at least one each), all showing the fading
/// colour and the opening angle.
/// </summary>
public class FixtureBrut : ObjectSimpleFadeOut
{
    private List<FixtureLamp> lamps = new List<FixtureLamp>();

    public FixtureBrut(GameObject prefab, VisualizerGlobals vg, byte distance, byte intensity, int aux1, int aux2)
    {
        Transform lamp = prefab.transform.Find("Lamp");
        int columns = System.Math.Max(aux1, 1);
        int rows = System.Math.Max(aux2, 1);
        for (int x = 0; x < columns; x++)
        {
            for (int y = 0; y < rows; y++)
            {
                // The prefab's own lamp is the first; the others are its clones.
                Transform t = lamp;
                if (x > 0 || y > 0)
                {
                    t = (GameObject.Instantiate(lamp.gameObject, prefab.transform) as GameObject).transform;
                }
                // Each lamp sits at the centre of its cell of the fixture's 1 x 1 face (local X-Y).
                t.localPosition = new Vector3((x + 0.5f) / columns - 0.5f, (y + 0.5f) / rows - 0.5f, 0);
                lamps.Add(new FixtureLamp(t.GetComponent<Light>(), vg, distance, intensity));
            }
        }
    }

    public override void UpdateColors()
    {
        foreach (FixtureLamp l in lamps)
        {
            l.SetColor(currentColor1r, currentColor1g, currentColor1b);
        }
    }

    public override void UpdateOpeningAngle()
    {
        foreach (FixtureLamp l in lamps)
        {
            l.SetOpeningAngle(openingAngle);
        }
    }
}
