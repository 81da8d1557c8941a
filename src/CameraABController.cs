/*
 * Plays an A-to-B camera glide. It collects the cameras that have an A/B type, sorted by that
 * type, and drives one CameraMovement through them one leg at a time, with the UI's start/stop,
 * loop and duration controls steering it. Each leg ends with the mover's OnFinish, which either
 * advances to the next camera or, with loop on, reverses the list and plays it again for a
 * back-and-forth. While playing, the first-selected camera is hidden.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CameraABController : MonoBehaviour
{
    [SerializeField]
    private CameraABUIController m_cameraUI;

    [SerializeField]
    public CameraMovement m_camera;

    [SerializeField]
    private List<CameraBehaviour> m_cameras;

    /// <summary>
    /// A forward pass rebuilds this from m_cameras, and a backward pass reverses it in place, so
    /// both directions share one list.
    /// </summary>
    private List<CameraBehaviour> m_orderedCameras;

    private bool m_loop;
    /// <summary>
    /// Direction flag: false walks the sorted list and true walks it reversed; pressing start
    /// always resets it to false.
    /// </summary>
    private bool m_inverse;

    /// <summary>
    /// Index into m_orderedCameras of the camera the current leg heads for; a pass starts at 1
    /// because the mover is placed on entry 0.
    /// </summary>
    private int m_cameraPosAux;

    [HideInInspector]
    public float Speed;

    public CameraMovement GetCurrentCamera
    {
        get
        {
            return m_camera;
        }
    }

    void Start ()
    {
        m_cameraUI.OnLoopChange += OnLoopChange;
        m_cameraUI.OnSpeedChange += OnSpeedChange;
        m_cameraUI.OnStartStopChange += OnStartStopChange;
        m_camera.OnFinish += OnFinishMovement;

        // Pushes the slider's duration (set from the save, or 5, before any listener attached) to
        // the mover; the value is seconds per leg, not a rate.
        OnSpeedChange(m_cameraUI.Speed);
    }

    private void OnStartStopChange(bool start)
    {
        if(start)
        {
            m_inverse = false;
            m_cameras.FirstOrDefault(f=>f.DefaultValues.FirstSelected).gameObject.SetActive(false);
            DoMovement(m_inverse);
        }
        else
        {
            m_cameras.FirstOrDefault(f => f.DefaultValues.FirstSelected).gameObject.SetActive(true);
            m_camera.gameObject.SetActive(false);
        }
    }

    private void DoMovement(bool inverse = false)
    {
        if (!m_inverse)
        {
            // Re-filtering here means A/B changes made in the UI since the last forward pass take
            // effect.
            m_orderedCameras = m_cameras.Where(w => w.DefaultValues.Type != Enums.CameraType.None).OrderBy(o => o.DefaultValues.Type).ToList();
        }
        else
        {
            // A backward pass flips the previous pass's list, so it retraces the same cameras in
            // the opposite order.
            m_orderedCameras.Reverse();
        }

        // Fewer than two typed cameras gives nothing to glide between, so playback does nothing and
        // the first-selected camera is shown again.
        if (m_orderedCameras.Count >= 2)
        {
            m_cameraPosAux = 1;
            m_camera.ResetPos(m_orderedCameras[0].DefaultValues.Position, m_orderedCameras[0].DefaultValues.Angle);
            MoveCamera(m_cameraPosAux);
        }
        else
        {
            m_cameras.FirstOrDefault(f => f.DefaultValues.FirstSelected).gameObject.SetActive(true);
        }
    }

    private void OnSpeedChange(float value)
    {
        Speed = value;
        m_camera.ChangeDuration(Speed);
    }

    private void OnLoopChange(bool value)
    {
        m_loop = value;
    }

    private void OnFinishMovement()
    {
        // With [A, B], after the leg to index 1 the check 1 + 1 > 1 holds: without loop playback
        // stays on B, and with loop the list becomes [B, A] and the mover heads back to A.
        if(m_cameraPosAux + 1 > m_orderedCameras.Count - 1)
        {
            if(m_loop)
            {
                m_inverse = !m_inverse;
                DoMovement(m_inverse);
            }
        }
        else
        {
            m_cameraPosAux ++;
            MoveCamera(m_cameraPosAux);
        }
    }

    private void MoveCamera(int target)
    {
        m_camera.ChangeTarget(m_orderedCameras[target].DefaultValues.Position, m_orderedCameras[target].DefaultValues.Angle);
    }
}
