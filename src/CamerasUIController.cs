/*
 * Builds the camera list by pairing rows and models by index. Clicking a row leaves it as the only
 * selected one, and choosing an A/B role moves or clears whichever other row already held it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CamerasUIController : MonoBehaviour
{
    [SerializeField]
    private List<CameraUIItem> m_camersItens;

    private Action<CameraUIItem> m_onCameraClick;

    private Action m_onReset;

    public void Initialize(List<CameraModel> models, Action<CameraUIItem> OnCameraClick, Action OnResetClick)
    {
        m_onCameraClick = OnCameraClick;
        m_onReset = OnResetClick;

        for (int index = 0; index < m_camersItens.Count; index++)
        {
            m_camersItens[index].Initialize(models[index], OnClickCallback, OnABClickCallback);
        }
    }

    private void OnABClickCallback(CameraUIItem cameraABClicked)
    {
        // Finds another row already holding the role just chosen. With rows 1=A and 2=B, choosing
        // B on row 1 leaves no A, so row 2 becomes A and the roles swap. If both A and B are still
        // held, the other row is cleared instead.
        CameraUIItem itemToReset = m_camersItens.Where(w => w != cameraABClicked).FirstOrDefault(f => f.MyCameraMode.Type == cameraABClicked.MyCameraMode.Type);

        if(itemToReset != null)
        {
            if(m_camersItens.Count(c=>c.MyCameraMode.Type == Enums.CameraType.A) == 0)
            {
                // This reenters OnABClickCallback for the moved row, and the recursion stops
                // because no other row holds the role it just took.
                itemToReset.OnABClick(Enums.CameraType.A.GetHashCode());
            }
            else if(m_camersItens.Count(c => c.MyCameraMode.Type == Enums.CameraType.B) == 0)
            {
                itemToReset.OnABClick(Enums.CameraType.B.GetHashCode());
            }
            else
            {
                itemToReset.ResetThisAB();
            }
        }
    }

    private void OnClickCallback(CameraUIItem cameraUiClicked)
    {
        // Clearing every row first keeps FirstSelected true on one model only.
        m_camersItens.ForEach(f => f.SelectDeselectCamera(false));
        cameraUiClicked.SelectDeselectCamera(true);
        if(m_onCameraClick != null)
        {
            m_onCameraClick(cameraUiClicked);
        }
    }

    public void OnResetButtonClick ()
    {
        if(m_onReset != null)
        {
            m_onReset();
        }
    }
}
