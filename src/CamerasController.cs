/*
 * Owns the scene's navigable cameras. On Awake it swaps in saved models when a save loads, places
 * each camera, hands the same model objects to the list UI and to the save's Cameras, and
 * activates the first-selected camera. Picking a row in the UI switches the active camera: the old
 * one goes to None, the new one to Navigating, and OnCameraChangeNavigation reports the change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CamerasController : MonoBehaviour
{
    [SerializeField]
    private List<CameraBehaviour> m_cameras;

    [SerializeField]
    private CamerasUIController m_uiController;

    [SerializeField]
    private GameObject m_cameraRecorderPanel;

    private CameraBehaviour m_currentCamera;

    public CameraBehaviour GetCurrentSelected
    {
        get
        {
            return m_currentCamera;
        }
    }

    public Action<CameraBehaviour> OnCameraChangeNavigation;

    public void Start()
    {
        m_cameraRecorderPanel.SetActive(true);
    }

    void Awake()
    {
        // Must run before the models are collected, so the loaded models are the ones placed,
        // shown and saved.
        HandleSave();

        List<CameraModel> defaultValues = LoadDefaultValues();

        InitializeCameras(defaultValues);
        InitializeCameraUI(defaultValues);

        if (SingletonBehaviour<SaveController>.Instance.Save == null)
        {
            SingletonBehaviour<SaveController>.Instance.Save = new IxdeviaSave();
        }

        // Holds references to the live models, so later navigation and A/B changes reach the save
        // without another assignment.
        SingletonBehaviour<SaveController>.Instance.Save.Cameras = GetCameras();

        SelectCamera();
    }

    private void SelectCamera()
    {
        CameraBehaviour firstCamera = m_cameras.FirstOrDefault(f => f.DefaultValues.FirstSelected);
        if(firstCamera)
        {
            HandleSelectCamera(firstCamera.DefaultValues);
        }
    }

    private void InitializeCameras(List<CameraModel> cameras)
    {
        for(int index = 0; index < m_cameras.Count; index++)
        {
            m_cameras[index].InitializeCamera(cameras[index]);
        }
    }

    private void InitializeCameraUI(List<CameraModel> cameras)
    {
        if(m_uiController != null)
        {
            m_uiController.Initialize(cameras, OnCameraClick, OnResetClick);
        }
    }

    private void OnResetClick()
    {
        if(m_currentCamera != null)
        {
            m_currentCamera.Reset();
        }
    }

    private void OnCameraClick(CameraUIItem cameraClicked)
    {
        HandleSelectCamera(cameraClicked.MyCameraMode);
    }

    private void HandleSelectCamera(CameraModel cameraModel)
    {
        if (m_currentCamera != null)
        {
            // The previous camera is only flagged here; its next Update deactivates it.
            m_currentCamera.ChangeState(Enums.CameraState.None);
        }

        // Matched by Camera id, not by list position.
        m_currentCamera = m_cameras.FirstOrDefault(f => f.DefaultValues.Camera == cameraModel.Camera);
        m_currentCamera.ChangeState(Enums.CameraState.Navigating);

        if(OnCameraChangeNavigation != null)
        {
            OnCameraChangeNavigation(m_currentCamera);
        }
    }

    public List<CameraModel> GetCameras()
    {
        return m_cameras.Select(s => s.DefaultValues).ToList();
    }

    private void HandleSave()
    {
        IxdeviaSave save = SingletonBehaviour<SaveController>.Instance.LoadValues();

        if (save != null)
        {
            List<CameraModel> list = save.Cameras;
            for (int index = 0; index < list.Count; index++)
            {
                // Saved entries map to cameras by index, so the saved list can't be longer than
                // m_cameras.
                m_cameras[index].DefaultValues = list[index];
            }
        }
    }

    private List<CameraModel> LoadDefaultValues()
    {
        return m_cameras.Select(s => s.DefaultValues).ToList();
    }
}
