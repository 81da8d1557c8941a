using UnityEngine;

/// <summary>
/// LED fixture driven by simple packets: colour 1 on its Spot light and beam, opening angle on
/// the spot angle.
/// </summary>
public class FixtureLEDRound : ObjectSimple
{
    private FixtureLamp lamp;

    public FixtureLEDRound(GameObject prefab, VisualizerGlobals vg, byte distance, byte intensity)
    {
        lamp = new FixtureLamp(prefab.transform.Find("Spot").GetComponent<Light>(), vg, distance, intensity);
    }

    public override void UpdateColor1r()
    {
        lamp.SetColor(color1r, color1g, color1b);
    }

    public override void UpdateColor1g()
    {
        lamp.SetColor(color1r, color1g, color1b);
    }

    public override void UpdateColor1b()
    {
        lamp.SetColor(color1r, color1g, color1b);
    }

    public override void UpdateOpeningAngle()
    {
        lamp.SetOpeningAngle(openingAngle);
    }
}
