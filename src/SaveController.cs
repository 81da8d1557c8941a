/*
 * Saves the camera list, AB loop speed and fog level under one save name. Awake loads the save, or
 * reuses the cached Save, and restores the fog slider, using 0 when no save exists. OnDisable
 * writes the current values back.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveController : SingletonBehaviour<SaveController>
{
    private const string SAVE_NAME = "IxdeviaSave";

    [SerializeField]
    private CamerasController m_cameraController;
    [SerializeField]
    private CameraABController m_cameraABController;
    [SerializeField]
    private Slider m_fogSlider;

    public IxdeviaSave Save;

    void Awake()
    {
        IxdeviaSave save = LoadValues();

        m_fogSlider.value = save != null ? save.FogLevel : 0;
    }

    void OnDisable()
    {
        SaveManager.Save(new IxdeviaSave()
        {
            Cameras = m_cameraController.GetCameras(),
            LoopTime = m_cameraABController.Speed,
            FogLevel = m_fogSlider.value
        }, SAVE_NAME);
    }

    public IxdeviaSave LoadValues()
    {
        // Save caches the first successful load. While it stays null, each call checks for the
        // file again.
        if (Save == null && SaveManager.FileExist(SAVE_NAME))
        {
            Save = SaveManager.Load<IxdeviaSave>(SAVE_NAME);

            return Save;
        }
        else if (Save != null)
        {
            return Save;
        }

        return null;
    }
}
