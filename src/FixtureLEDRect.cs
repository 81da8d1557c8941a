using UnityEngine;

/// <summary>
/// Same as FixtureLEDRound; only its prefab differs.
/// </summary>
public class FixtureLEDRect : FixtureLEDRound
{
    public FixtureLEDRect(GameObject prefab, VisualizerGlobals vg, byte distance, byte intensity)
        : base(prefab, vg, distance, intensity)
    {
    }
}
