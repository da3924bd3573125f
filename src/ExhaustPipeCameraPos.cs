/*
 * Switches from the exhaust pipe close-up back to the center view on a new press that is not over
 * UI while Static.cameraType is ExhaustPipe. A coroutine picked by device type polls each frame.
 * On a match it sets the mode to Center, gives the center pivot the configured local rotation, and
 * copies that rotation's x and y into CenterCameraPos's angles. It then sets the main camera
 * offset and moves the camera to the center transform.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class ExhaustPipeCameraPos : CameraPos
{
    [Header("CameraOffset")]
    public Vector3 centerCameraPosRotation;
    /// <summary>
    /// Offset applied to the main camera before SetCurrentPos moves it to the center position.
    /// </summary>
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
            if (Static.cameraType == TypeOfCamera.ExhaustPipe && Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject())
            {
                Static.cameraType = TypeOfCamera.Center;
                Scripts.centerCameraPos.centerCameraPosTransform.localEulerAngles = centerCameraPosRotation;
                // Without this sync the next center drag would rebuild the pivot from stale angles
                // and jump.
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
            if (Static.cameraType == TypeOfCamera.ExhaustPipe && Input.GetMouseButtonDown(0))
            {
                // For touch input the UI check uses the finger id of touch 0.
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
