/*
 * Glides its GameObject from its current pose to a target pose over m_duration seconds in a
 * coroutine, then raises OnFinish.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    float totalSpeed = 1;

    private float m_duration;

    private Vector3 targetRotation;
    private Vector3 targetPosition;

    private Coroutine m_moveRoutine;

    public Action OnFinish;

    public void ChangeDuration(float duration)
    {
        m_duration = duration;
    }

    public void ResetPos(Vector3 pos, Vector3 rotation)
    {
        transform.position = pos;
        transform.eulerAngles = rotation;
    }

    /// <summary>
    /// Stops any running leg so two coroutines never write the transform at once. The object is
    /// activated first because a coroutine can't start on an inactive GameObject.
    /// </summary>
    public void ChangeTarget (Vector3 pos, Vector3 rotation)
    {
        targetRotation = rotation;
        targetPosition = pos;

        gameObject.SetActive(true);
        if (m_moveRoutine != null)
        {
            StopCoroutine(m_moveRoutine);
        }
        m_moveRoutine = StartCoroutine(Move());
    }

    public IEnumerator Move()
    {
        Vector3 startPostion = transform.position;
        Vector3 startRotation = transform.eulerAngles;

        float t = 0;

        while (t < 1)
        {
            // t grows by deltaTime / duration; at 5 s and 60 fps that is about 0.0033 per frame,
            // roughly 300 frames. Lerp clamps t, so the last frame lands exactly on the target.
            t += Time.deltaTime * (totalSpeed/m_duration);

            transform.position = Vector3.Lerp(startPostion, targetPosition, t);

            // LerpAngle takes the short way on each axis, e.g. 350 to 10 passes through 0.
            float x = Mathf.LerpAngle(startRotation.x, targetRotation.x, t);
            float y = Mathf.LerpAngle(startRotation.y, targetRotation.y, t);
            float z = Mathf.LerpAngle(startRotation.z, targetRotation.z, t);

            transform.eulerAngles = new Vector3(x, y, z);
            yield return null;
        }

        // Cleared before OnFinish so a handler can chain the next leg from inside the callback.
        m_moveRoutine = null;

        if(OnFinish != null)
        {
            OnFinish();
        }
    }
}
