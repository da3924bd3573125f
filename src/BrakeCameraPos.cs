/*
 * Sends the camera from the brake close-up back to the center view when a new press that is not
 * over UI arrives while Static.cameraType is Brake. The coroutine started in Start polls every
 * frame for the rest of the object's life. When it acts, it restores CenterCameraPos's pivot
 * rotation and its degreeX/degreeY from centerCameraPosRotation, applies mainCameraOffset, and
 * then calls SetCurrentPos with the center transform.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class BrakeCameraPos : CameraPos
{
    [Header("CameraOffset")]
    public Vector3 centerCameraPosRotation;
    public Vector3 mainCameraOffset;

    void Start()
    {
        if (Static.deviceType == TypeOfDevice.PC)
            StartCoroutine(BackToCenterCamerPosForPC());
        else
            StartCoroutine(BackToCenterCamerPosForAndroid());
    }

    IEnumerator BackToCenterCamerPosForPC()
    {
        while (true)
        {
            if (Static.cameraType == TypeOfCamera.Brake && Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject())
            {
                Static.cameraType = TypeOfCamera.Center;
                Scripts.centerCameraPos.centerCameraPosTransform.localEulerAngles = centerCameraPosRotation;
                // Keeping these in step with the pivot matters, since the center drag loop
                // recomputes the pivot rotation from degreeX and degreeY.
                Scripts.centerCameraPos.degreeX = centerCameraPosRotation.x;
                Scripts.centerCameraPos.degreeY = centerCameraPosRotation.y;
                Scripts.mainCamera.offset = mainCameraOffset;
                Scripts.mainCamera.SetCurrentPos(Scripts.centerCameraPos.selectedCameraPosTransform);
            }
            yield return null;
        }
    }

    IEnumerator BackToCenterCamerPosForAndroid()
    {
        while (true)
        {
            if (Static.cameraType == TypeOfCamera.Brake && Input.GetMouseButtonDown(0))
            {
                // The touch path checks the UI against the first touch's finger id.
                if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                {
                    Static.cameraType = TypeOfCamera.Center;
                    Scripts.centerCameraPos.centerCameraPosTransform.localEulerAngles = centerCameraPosRotation;
                    Scripts.centerCameraPos.degreeX = centerCameraPosRotation.x;
                    Scripts.centerCameraPos.degreeY = centerCameraPosRotation.y;
                    Scripts.mainCamera.offset = mainCameraOffset;
                    Scripts.mainCamera.SetCurrentPos(Scripts.centerCameraPos.selectedCameraPosTransform);
                }
            }
            yield return null;
        }
    }
}
