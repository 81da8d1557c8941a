/*
 * One navigable camera driven by a small state machine in Update. None deactivates the GameObject,
 * which also halts Update until ChangeState reactivates it. Navigating runs the mouse navigation
 * and writes the resulting pose back into DefaultValues. Because CameraModel is a class, that
 * write-back reaches every holder of the same model object.
 */
using UnityEngine;

[RequireComponent(typeof(CameraNavigation))]
public class CameraBehaviour : MonoBehaviour
{
    public CameraModel DefaultValues;

    private CameraNavigation m_navigation;

    private Enums.CameraState m_cameraState;

    void Awake()
    {
        m_navigation = GetComponent<CameraNavigation>();
    }

    public void ChangeState(Enums.CameraState state)
    {
        m_cameraState = state;
        // Reactivation is needed because the None state switches this object off, and Update
        // doesn't run on an inactive object.
        gameObject.SetActive(true);
    }

    void Update()
    {
        switch(m_cameraState)
        {
            case Enums.CameraState.None:
                HandleNone();
                break;
            case Enums.CameraState.Navigating:
                HandleNavigating();
                break;
            case Enums.CameraState.Moving:
                HandleMoving();
                break;
            default:
                break;
        }
    }

    private void HandleNone()
    {
        gameObject.SetActive(false);
    }

    private void HandleMoving()
    {
    }

    private void HandleNavigating()
    {
        m_navigation.UpdateCamera();
        DefaultValues.Position = transform.position;
        DefaultValues.Angle = transform.eulerAngles;
    }

    /// <summary>
    /// Puts the camera at a fixed pose, then re-syncs CameraNavigation so its stored look angles
    /// start from that pose instead of snapping back.
    /// </summary>
    public void Reset()
    {
        m_cameraState = Enums.CameraState.None;
        transform.position = new Vector3(0, 4, 20);
        transform.eulerAngles = new Vector3(10, 180, 0);

        m_navigation.Reset();
        m_cameraState = Enums.CameraState.Navigating;
    }

    public void InitializeCamera (CameraModel model)
    {
        DefaultValues = model;
        transform.position = model.Position;
        transform.eulerAngles = model.Angle;
    }
}
