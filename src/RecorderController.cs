/*
 * Makes the recording camera follow whichever camera is active and starts or stops video capture
 * from the recorder UI. Start finds the camera controllers and subscribes to navigation, camera-AB
 * start/stop and record-toggle events. m_isRunningCameraAB chooses which source the
 * TranformCopyPath follows, and while it is set, navigation changes are ignored. Update polls the
 * capture status every frame and shows a status text, or the first capture's file path once
 * capture has finished.
 */
using RockVR.Video;
using UnityEngine;

public class RecorderController : MonoBehaviour
{
    [SerializeField]
    private RecorderUIController    m_recorderUIController;
    [SerializeField]
    private TranformCopyPath        m_recorderCamera;
    [SerializeField]
    private CameraABUIController    m_cameraABUI;

    private CamerasController       m_cameraController;
    private CameraABController      m_cameraABController;
    /// <summary>
    /// Set between camera-AB start and stop; while true, the AB controller's current camera stays
    /// the recording target.
    /// </summary>
    private bool                    m_isRunningCameraAB;

    void Start()
    {
        m_cameraController = FindObjectOfType<CamerasController>();
        if (m_cameraController != null)
        {
            m_cameraController.OnCameraChangeNavigation += OnChangeNavigation;
        }
        else
        {
            Debug.LogWarning("There is no camera controller on scene");
        }

        m_cameraABController = FindObjectOfType<CameraABController>();

        // Lets the player keep updating when the application loses focus.
        Application.runInBackground = true;
        m_cameraABUI.OnStartStopChange += OnStartStopCamerAB;
        m_recorderUIController.OnStartRecordChange += OnChangeRecord;
    }

    void OnStartStopCamerAB(bool start)
    {
        if(start)
        {
            m_isRunningCameraAB = true;        
            m_recorderCamera.Target = m_cameraABController.GetCurrentCamera.transform;
        }
        else
        {
            m_isRunningCameraAB = false;
            // Stopping AB returns the target to the camera currently selected by navigation.
            m_recorderCamera.Target = m_cameraController.GetCurrentSelected.transform;
        }
    }

    void OnChangeNavigation(CameraBehaviour currentCameraSelected)
    {
        if (!m_isRunningCameraAB)
            m_recorderCamera.Target = currentCameraSelected.transform;
    }

    void OnChangeRecord(bool start)
    {
        if (start)
        {
            // Define target
            if(!m_isRunningCameraAB)
            {
                 // The target is changed only when AB is off, so an AB run keeps its own camera
                 // through recording.
                 m_recorderCamera.Target = m_cameraController.GetCurrentSelected.transform;
            }           
            // The copy camera is enabled before capture starts and disabled only after capture has
            // stopped.
            m_recorderCamera.gameObject.SetActive(true);
            VideoCaptureCtrlBase.instance.StartCapture();
        }
        else
        {
            VideoCaptureCtrlBase.instance.StopCapture();
            m_recorderCamera.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        switch (VideoCaptureCtrlBase.instance.status)
        {
            case VideoCaptureCtrlBase.StatusType.NOT_START:
                break;
            case VideoCaptureCtrlBase.StatusType.STARTED:
                // These texts are rewritten on every frame the status holds, not just when it
                // changes.
                m_recorderUIController.ChangeText("Recording...");
                break;
            case VideoCaptureCtrlBase.StatusType.PAUSED:
                m_recorderUIController.ChangeText("Processing");
                break;
            case VideoCaptureCtrlBase.StatusType.STOPPED:
                break;
            case VideoCaptureCtrlBase.StatusType.FINISH:
                // Only the path of the first entry in videoCaptures is shown.
                m_recorderUIController.ChangeText(VideoCaptureCtrlBase.instance.videoCaptures[0].filePath);
                break;
        }
    }
}
