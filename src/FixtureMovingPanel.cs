using UnityEngine;

/// <summary>
/// Panel on a yoke: pan turns "Pan" about its y axis, tilt turns "Pan/Tilt" about its x axis,
/// and the pixels sit under "Pan/Tilt/Pixels".
/// </summary>
public class FixtureMovingPanel : FixturePanel
{
    private Transform pan;
    private Transform tilt;

    private float lastPanRotate = 0;
    private float lastTiltRotate = 0;

    public FixtureMovingPanel(GameObject prefab, VisualizerGlobals vg, int columns, int rows, bool mirrorColumns, bool mirrorRows)
        : base(prefab, vg, "Pan/Tilt/Pixels", columns, rows, 1, mirrorColumns, mirrorRows)
    {
        pan = prefab.transform.Find("Pan");
        tilt = prefab.transform.Find("Pan/Tilt");
    }

    public override void UpdatePanAngle()
    {
        float newAngle = panAngle / 10f;
        pan.Rotate(0, newAngle - lastPanRotate, 0);
        lastPanRotate = newAngle;
    }

    public override void UpdateTiltAngle()
    {
        float newAngle = tiltAngle / 10f;
        tilt.Rotate(newAngle - lastTiltRotate, 0, 0);
        lastTiltRotate = newAngle;
    }
}
