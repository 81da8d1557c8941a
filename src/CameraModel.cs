/*
 * Serializable record of one camera's identity, A/B role, start selection and pose.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraModel
{
    public Enums.Camera Camera;
    public Enums.CameraType Type;
    public bool FirstSelected;
    public Vector3 Position;
    public Vector3 Angle;
}
