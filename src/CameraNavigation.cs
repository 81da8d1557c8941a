/*
 * Mouse controls for a free camera, run once per frame through UpdateCamera: the left button
 * rotates, the right button pans and the scroll wheel moves along the view direction. Input is
 * ignored while the pointer is over a UI element.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraNavigation : MonoBehaviour
{
    public float LookSpeedHorizontal = 2f;
    public float LookSpeedVertical = 2f;
    public float ZoomSpeed = 2f;
    public float DragSpeed = 6f;

    private float m_aroundLookY = 0;
    private float m_aroundLookX = 0;

    void Start()
    {
        Reset();
    }

    /// <summary>
    /// Look rotation is rebuilt from these stored yaw and pitch totals, so they must be re-read
    /// whenever the transform is moved from outside.
    /// </summary>
    public void Reset()
    {
        m_aroundLookX = transform.eulerAngles.x;
        m_aroundLookY = transform.eulerAngles.y;
    }

    public void UpdateCamera()
    {
        if (EventSystem.current.IsPointerOverGameObject())
        {
            return;
        }

        HandleLookAround();
        HandleDragAround();
        HandleZoom();
    }

    private void HandleZoom()
    {
        transform.Translate(0, 0, Input.GetAxis("Mouse ScrollWheel") * ZoomSpeed, Space.Self);
    }

    private void HandleDragAround()
    {
        if (Input.GetMouseButton(1))
        {
            // Negated so the view moves opposite to the mouse; deltaTime keeps the pan frame-rate
            // independent.
            transform.Translate(-Input.GetAxisRaw("Mouse X") * Time.deltaTime * DragSpeed,
                -Input.GetAxisRaw("Mouse Y") * Time.deltaTime * DragSpeed, 0);
        }
    }

    private void HandleLookAround()
    {
        if(Input.GetMouseButton(0))
        {
            // With speed 2 and a Mouse X of 3, yaw grows by 6 degrees; roll is always set to 0.
            m_aroundLookY += LookSpeedHorizontal * Input.GetAxis("Mouse X");
            m_aroundLookX -= LookSpeedVertical * Input.GetAxis("Mouse Y");
            transform.eulerAngles = new Vector3(m_aroundLookX, m_aroundLookY, 0.0f);
        }
    }
}
