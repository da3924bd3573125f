/*
 * Base camera anchor whose getter zeroes the main camera offset before returning the anchor
 * transform.
 */
using UnityEngine;

public class CameraPos : MonoBehaviour
{
    [Header("Parent")]
    public Transform selectedCameraPosTransform;

    public Transform GetCameraPosTransform()
    {
        Scripts.mainCamera.offset = Vector3.zero;
        return selectedCameraPosTransform;
    }
}
