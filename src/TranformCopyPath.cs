/*
 * Each LateUpdate copies the Target's world position and rotation onto this object. With no
 * Target, the object stays where it is.
 */
using UnityEngine;

public class TranformCopyPath : MonoBehaviour
{
    public Transform Target;

    void LateUpdate()
    {
        if (Target!= null)
        {
            transform.position = Target.position;
            transform.rotation = Target.rotation;
        }
    }
}
