using UnityEngine;
using VLB;

/// <summary>
/// One light and its beam, coloured and opened together: the part shared by the LED fixtures
/// (simple and ext) and by each lamp of a brut. The light goes through StandarizeSpot here.
/// </summary>
public class FixtureLamp
{
    private Light light;
    private VolumetricLightBeam vl;

    public FixtureLamp(Light l, VisualizerGlobals vg, byte distance, byte intensity)
    {
        light = l;
        vg.StandarizeSpot(light, distance, intensity);
        vl = light.GetComponentInChildren<VolumetricLightBeam>();
        vl.colorFromLight = false;
        SetColor(0, 0, 0);
    }

    public void SetColor(byte r, byte g, byte b)
    {
        Color color = new Color((float)r / 255, (float)g / 255, (float)b / 255);
        light.color = color;
        vl.color.r = color.r;
        vl.color.g = color.g;
        vl.color.b = color.b;
    }

    // openingAngle is in tenths of a degree.
    public void SetOpeningAngle(int openingAngle)
    {
        light.spotAngle = openingAngle / 10f;
    }
}
