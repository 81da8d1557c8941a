/*
 * Plain holder for a saved fog level, loop time and camera list.
 */
using System.Collections.Generic;

public class IxdeviaSave
{
    public float FogLevel;
    public float LoopTime;
    public List<CameraModel> Cameras;
}
