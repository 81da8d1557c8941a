using UnityEngine;

/// <summary>
/// LED fixture driven by complex packets: colour 1 on its Spot light and beam, opening angle on
/// the spot angle. It has no part for colour 2, pan, tilt, gobo, prism or wash, so those keep
/// the base's empty hooks.
/// </summary>
public class FixtureLEDRoundExt : ObjectComplex
{
    private FixtureLamp lamp;

    public FixtureLEDRoundExt(GameObject prefab, VisualizerGlobals vg, byte distance, byte intensity)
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
