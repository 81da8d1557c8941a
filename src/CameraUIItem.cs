/*
 * One row of the camera list: a selection image plus A and B images, each colored selected or
 * deselected to mirror the CameraModel it wraps. Clicks first update that model, then report the
 * row to the callbacks given in Initialize. The list uses those callbacks to keep a single
 * selection and unique A/B roles.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CameraUIItem : MonoBehaviour
{
    [SerializeField]
    private Image m_cameraImage;

    [SerializeField]
    private Image m_aIamge;

    [SerializeField]
    private Image m_bImage;

    [SerializeField]
    private Color32 m_selectedColor;

    [SerializeField]
    private Color32 m_deselectColor;

    private Action<CameraUIItem> m_onClickCallback;

    private Action<CameraUIItem> m_onABClickCallback;

    public CameraModel MyCameraMode;

    public void Initialize(CameraModel cameraModel, Action<CameraUIItem> onClickCallback, Action<CameraUIItem> onABClickCallback)
    {
        m_onClickCallback = onClickCallback;
        m_onABClickCallback = onABClickCallback;

        MyCameraMode = cameraModel;
        SelectDeselectCamera(MyCameraMode.FirstSelected);
        HandleSelectAB();
    }

    public void OnCameraClick()
    {
        if(m_onClickCallback != null)
        {
            m_onClickCallback(this);
        }
    }

    public void SelectDeselectCamera (bool select)
    {
        // Writes straight into the shared model, so the UI selection decides which camera counts
        // as first-selected elsewhere.
        MyCameraMode.FirstSelected = select;
        SelectDeselectButton(m_cameraImage, select);
    }

    public void OnABClick(int button)
    {
        // The button number is cast directly to CameraType.
        Enums.CameraType type = (Enums.CameraType) button;

        MyCameraMode.Type = type;
        HandleSelectAB();

        if (m_onABClickCallback != null)
        {
            m_onABClickCallback(this);
        }
    }

    /// <summary>
    /// Clears the role without invoking the callback, so it can't set off another round of A/B
    /// correction.
    /// </summary>
    public void ResetThisAB()
    {
        MyCameraMode.Type = Enums.CameraType.None;
        SelectDeselectButton(m_aIamge, false);
        SelectDeselectButton(m_bImage, false);
    }

    private void HandleSelectAB()
    {
        SelectDeselectButton(m_aIamge, MyCameraMode.Type == Enums.CameraType.A);
        SelectDeselectButton(m_bImage, MyCameraMode.Type == Enums.CameraType.B);
    }

    private void SelectDeselectButton (Image button, bool select)
    {
        button.color = select ? m_selectedColor : m_deselectColor;
    }
}
