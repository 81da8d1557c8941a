using UnityEngine;

/// <summary>
/// Same as FixtureLEDRoundExt; only its prefab differs.
/// </summary>
public class FixtureLEDRectExt : FixtureLEDRoundExt
{
    public FixtureLEDRectExt(GameObject prefab, VisualizerGlobals vg, byte distance, byte intensity)
        : base(prefab, vg, distance, intensity)
    {
    }
}
