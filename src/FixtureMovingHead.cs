using UnityEngine;

/// <summary>
/// A scan on a yoke: its prefab carries the scan's parts, Mirror being the yoke and DummyMirror
/// the head, so beams, wash, gobo, prism and opening work as FixtureScan's. Pan turns the yoke
/// about its vertical axis, tilt turns the head about its X axis (tenths of a degree).
/// </summary>
public class FixtureMovingHead : FixtureScan
{
    private float lastPanAngle = 0;
    private float lastTiltAngle = 0;

    public FixtureMovingHead(GameObject prefab, VisualizerGlobals vg, byte distance, byte intensity)
        : base(prefab, vg, distance, intensity)
    {
    }

    public override void UpdatePanAngle()
    {
        float newAngle = panAngle / 10f;
        pan.Rotate(0, newAngle - lastPanAngle, 0);
        lastPanAngle = newAngle;
    }

    public override void UpdateTiltAngle()
    {
        float newAngle = tiltAngle / 10f;
        head.Rotate(newAngle - lastTiltAngle, 0, 0);
        lastTiltAngle = newAngle;
    }
}
